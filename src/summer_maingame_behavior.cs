/*
 * Runs the summer scene as a FixedUpdate state machine: fade in, pump the swing until its peak
 * tilt reaches swing_transition_angle, fly as the forest slides toward the camera, then restore
 * the park, blend the camera back and fade to the next scene. One progress value drives the camera
 * along a start, halfway and ending pose path in both the swing and zoom-out phases.
 */
using UnityEngine;

public class summer_maingame_behavior : MaingameAbstractBehavior
{
	public enum StateEnum
	{
		starting,
		swing,
		flying,
		end_flying,
		zoom_out,
		ending,
	}

	public enum FlyingSubstateEnum
	{
		Enter,
		Main,
		Exit
	}
	
	public float torque = 2;
	
	public Rigidbody swing_fulcrum;
	public Transform kid;
	public float progress_increment = 0.1f;
	public float swing_transition_angle = 80;
	public float ending_transition_angle = 10;
	public float camera_flip_speed = 50;
	
	public Transform starting_camera_pos;
	public Transform halfway_camera_pos;
	public Transform ending_camera_pos;
	
	public GameObject park;
	public GameObject forest;
	public GameObject geese;
	
	public float forest_move_speed = 1f;
	
	public float max_flying_bank = 30;
	public float flying_bank_speed = 60;
	
	/// <summary>
	/// Progress along the camera path; also reused as the end_flying blend factor and the zoom_out
	/// countdown.
	/// </summary>
	public float progress;
	private float _target_progress;
	
	public float end_flying_speed = 0.5f;
	public float zoom_out_duration = 4f;
	
	public ambient_sound_behavior cicadas_sound;
	public ambient_sound_behavior wind_sound;
	
	protected override void Start()
	{
		base.Start();
		
		forest.SetActive( false );
		park.SetActive( true );
		
		mainCamera.transform.parent = null;
		mainCamera.transform.position = starting_camera_pos.position;
		mainCamera.transform.rotation = starting_camera_pos.rotation;
		
		cicadas_sound.FadeIn();
		
		state = StateEnum.starting;
	}
	
	/// <summary>
	/// 360 sits above any euler reading, so no turning point is seen before the swing has moved.
	/// </summary>
	private float _previous_angle = 360;
	private float _peak_angle;
	private bool _swing_counted;

	private float _flying_bank;
	private float _camera_flip;
	
	private Vector3 _camera_dpos;
	private Transform end_flying_camera_pos;
	
	public StateEnum state = StateEnum.starting;
	public FlyingSubstateEnum flyingSubstate;

	private void start_flying()
	{
		park.SetActive( false );
		forest.SetActive( true );

		// The flip starts at the camera's current pitch; at camera_flip_speed 50 a pitch of 30
		// levels out in 0.6 seconds.
		_camera_flip = mainCamera.transform.eulerAngles.x;
		
		state = StateEnum.flying;
		
		cicadas_sound.FadeOut();
		wind_sound.FadeIn();
	}
	
	private void flying_update()
	{
		switch(flyingSubstate)
		{
		case FlyingSubstateEnum.Enter:
			
			if(_camera_flip > 0)
			{
				_camera_flip -= Time.deltaTime * camera_flip_speed;
			}
			else
			{
				_camera_flip = 0;
				flyingSubstate = FlyingSubstateEnum.Main;
			}
			
			mainCamera.transform.eulerAngles = Vector3.right * _camera_flip;
			
			break;

		case FlyingSubstateEnum.Main:
			
			// Flying lasts until the forest reaches z 0; horizontal input only banks the camera.
			if(forest.transform.position.z > 0)
			{
				forest.transform.position -= Vector3.forward * forest_move_speed * Time.deltaTime;
				AdjustFlyingBank( -Input.GetAxis("Horizontal") * max_flying_bank );	// want negative so the bank is the same direction as the input
				mainCamera.transform.eulerAngles = new Vector3(0, 0, _flying_bank);
			}
			else
			{
				flyingSubstate = FlyingSubstateEnum.Exit;
			}
			
			
			break;

		case FlyingSubstateEnum.Exit:

			AdjustFlyingBank( 0 );
			
			// Pitch keeps falling past level to -90, tilting the camera straight up before the
			// park returns.
			if(_camera_flip > -90)
			{
				_camera_flip -= camera_flip_speed * Time.deltaTime;
				mainCamera.transform.eulerAngles = new Vector3(_camera_flip, 0, _flying_bank);
			}
			else
			{
				end_flying();
			}

			break;
		}
	}
	
	private void AdjustFlyingBank(float targetBank)
	{
		// Steps the bank toward the target at flying_bank_speed degrees per second and snaps when
		// within one step; going from 0 to 30 at 60 takes 0.5 seconds.
		if( Mathf.Abs( _flying_bank - targetBank ) < Time.deltaTime * flying_bank_speed )
		{
			_flying_bank = targetBank;
		}
		else if( targetBank < _flying_bank)
		{
			_flying_bank -= Time.deltaTime * flying_bank_speed;
		}
		else if( targetBank > _flying_bank)
		{
			_flying_bank += Time.deltaTime * flying_bank_speed;
		}
	}
	
	private void end_flying()
	{
		forest.SetActive( false );
		park.SetActive( true );
		
		// The swing is held still at 270 degrees while the camera blends; end_flying_update turns
		// gravity back on so it drops from there.
		swing_fulcrum.useGravity = false;
		swing_fulcrum.angularVelocity = Vector3.zero;
		swing_fulcrum.transform.eulerAngles = new Vector3(270, 0, 0);

		progress = 0;
		
		// A new GameObject snapshots the camera pose, giving the blend a fixed start.
		end_flying_camera_pos = (new GameObject("end_flying_camera_pos")).transform;
		end_flying_camera_pos.position = mainCamera.transform.position;
		end_flying_camera_pos.rotation = mainCamera.transform.rotation;
		
		wind_sound.FadeOut();
		cicadas_sound.FadeIn();
		
		state = StateEnum.end_flying;
	}
	
	private void end_flying_update()
	{
		progress += Time.deltaTime * end_flying_speed;
		mainCamera.transform.position = Vector3.Lerp( end_flying_camera_pos.position, ending_camera_pos.position, progress );
		mainCamera.transform.rotation = Quaternion.Slerp( end_flying_camera_pos.rotation, ending_camera_pos.rotation, progress );

		// At end_flying_speed 0.5 this takes two seconds; clamping to 1 lets zoom_out start
		// exactly at the ending pose.
		if(progress >= 1f)
		{
			swing_fulcrum.useGravity = true;
			state = StateEnum.zoom_out;
			progress = 1;
		}
	}
	
	private void swing_update()
	{
		kid.localEulerAngles = new Vector3(Input.GetAxis("Vertical") * 10, 0, 0);

		if(state == StateEnum.swing)
		{
			if(Input.GetAxis("Vertical") > 0.5f)
			{
				swing_fulcrum.AddTorque(torque, 0, 0);
			}
			else
			if(Input.GetAxis("Vertical") < -0.5f)
			{
				swing_fulcrum.AddTorque(-torque, 0, 0);
			}
		}
		// Euler x above 180 is the negative tilt side; the first rise after a fall marks the peak,
		// so readings 350, 320, 300, 305 record 60, once until x drops to 180 or below.
		float xRot = swing_fulcrum.transform.eulerAngles.x;
		
		if( xRot > 180 )
		{
			if(xRot > _previous_angle && !_swing_counted)
			{
				_peak_angle = 360 - _previous_angle;
				_swing_counted = true;
			}
			_previous_angle = xRot;
		}
		else
		{
			_previous_angle = 360;
			_swing_counted = false;
		}
		
		if(debugLabel)
		{
			debugLabel.text = _peak_angle.ToString("0.00");
		}
		
		// A 60 degree peak with swing_transition_angle 80 gives 0.75; reaching 1 makes FixedUpdate
		// start flying.
		_target_progress = _peak_angle / swing_transition_angle;

		// Progress chases the target at progress_increment per second, snapping when within one
		// step.
		if( Mathf.Abs(_target_progress - progress) < progress_increment * Time.deltaTime)
		{
			progress = _target_progress;
		}
		else
		if(progress < _target_progress)
		{
			progress += progress_increment * Time.deltaTime;
		}
		else
		if(progress > _target_progress)
		{
			progress -= progress_increment * Time.deltaTime;
		}
		
		if(progress < 0.5f)
		{
			mainCamera.transform.position = Vector3.Lerp( starting_camera_pos.position, halfway_camera_pos.position, progress * 2f );
			mainCamera.transform.rotation = Quaternion.Lerp( starting_camera_pos.rotation, halfway_camera_pos.rotation, progress * 2f );
		}
		else
		{
			// Second leg: progress 0.75 gives 0.5, midway from the halfway pose to the ending
			// pose.
			float progress2 = progress * 2f - 1f;
			mainCamera.transform.position = Vector3.Lerp( halfway_camera_pos.position, ending_camera_pos.position, progress2 );
			mainCamera.transform.rotation = Quaternion.Lerp( halfway_camera_pos.rotation, ending_camera_pos.rotation, progress2 );
		}
	}
	
	private void zoom_out_update()
	{
		// Falls from 1 to 0 over zoom_out_duration seconds, replaying the path backward; Lerp
		// clamps a final negative value.
		progress -= Time.deltaTime / zoom_out_duration;
		
		if(progress < 0.5f)
		{
			mainCamera.transform.position = Vector3.Lerp( starting_camera_pos.position, halfway_camera_pos.position, progress * 2f );
			mainCamera.transform.rotation = Quaternion.Lerp( starting_camera_pos.rotation, halfway_camera_pos.rotation, progress * 2f );
		}
		else
		{
			float progress2 = progress * 2f - 1f;
			mainCamera.transform.position = Vector3.Lerp( halfway_camera_pos.position, ending_camera_pos.position, progress2 );
			mainCamera.transform.rotation = Quaternion.Lerp( halfway_camera_pos.rotation, ending_camera_pos.rotation, progress2 );
		}

		if(progress <= 0)
		{
			state = StateEnum.ending;
			cicadas_sound.FadeOut();
		}
	}

	
	private void FixedUpdate()
	{
		switch(state)
		{
		case StateEnum.starting:
			
			// Time.deltaTime in FixedUpdate is the fixed step, so alpha drops about one per
			// second.
			fadeOut.alpha -= Time.deltaTime;

			if(fadeOut.alpha <= 0f)
			{
				state = StateEnum.swing;
			}
			
			break;

		case StateEnum.swing:
			swing_update();
			
			if(_target_progress >= 1)
			{
				start_flying();
			}
			break;

		case StateEnum.flying:
			flying_update();
			break;
			
		case StateEnum.end_flying:
			end_flying_update();
			break;
		
		case StateEnum.zoom_out:
			zoom_out_update();
			break;
		
		case StateEnum.ending:
			fadeOut.alpha += Time.deltaTime;
			
			if(fadeOut.alpha >= 1)
			{
				LoadNextScene();
			}
			break;
		}
	}

}
