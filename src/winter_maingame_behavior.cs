/*
 * Runs the winter scene as a FixedUpdate state machine: fade in, roll a snowball that grows as it
 * moves, turn it into an igloo once it is big enough and near the origin, blend the camera into
 * the igloo, let the player walk the palace, then play the cocoa and kitchen sequences and fade to
 * the next scene. Snowfield, igloo, palace and kitchen are shown or hidden by activating their
 * GameObjects at each transition. _progress and the saved camera pose are shared by both camera
 * blends.
 */
using UnityEngine;

public class winter_maingame_behavior : MaingameAbstractBehavior
{
	public float kid_move_speed = 5f;

	public GameObject snowfield;

	public winter_palace_behavior palace;
	public winter_kitchen_behavior kitchen;
	
	public winter_kid_behavior kid;
	
	public Rigidbody snowball;
	public TrailRenderer snowball_trail;
	public float snowball_grow_speed = 0.5f;
	public float igloo_max_dist_from_center = 20f;
	public float igloo_enter_angle = 60f;
	public float igloo_enter_duration = 2f;

	public winter_igloo_behavior igloo;

	public camera_leash_behavior camera_leash;

	public AudioSource slurp_sound;
	
	public enum StateEnum
	{
		start,
		snowball,
		igloo,
		transition,
		palace,
		end_palace,
		cocoa,
		kitchen
	}
	
	private Vector3 _snowball_previous_pos;
	
	private StateEnum state;
	private float _progress;
	private Vector3 _previous_camera_pos;
	private Quaternion _previous_camera_rot;
	
	protected override void Start()
	{
		base.Start();
		
		_snowball_previous_pos = snowball.transform.position;
		
		igloo.gameObject.SetActive( false );
		palace.gameObject.SetActive( false );
		kitchen.gameObject.SetActive( false );
		
		snowfield.SetActive( true );

		// Placing the camera once here keeps the first faded-in frame at the leash pose.
		snowfield_update();
		
		state = StateEnum.start;
	}
	private void move_kid()
	{
		// Stick input is turned into camera space and flattened, so forward means away from the
		// camera on the ground plane.
		Vector3 move_vector = mainCamera.transform.TransformDirection( Input.GetAxis( "Horizontal" ), 0, Input.GetAxis( "Vertical" ) );
		
		// Squared length 0.01 is a 0.1 dead zone; crunch volume follows the full input vector's
		// length.
		if( move_vector.sqrMagnitude > 0.01f )
		{
			kid.transform.position += new Vector3( move_vector.x, 0, move_vector.z ) * kid_move_speed * Time.deltaTime;
			kid.lookat_by_cart( move_vector );
			
			kid.play_crunch( move_vector.magnitude );
		}

		// The right stick yaws the leash and raises or lowers its crane height.
		camera_leash.transform.eulerAngles += new Vector3( 0, Input.GetAxis("RStickH") * camera_leash.rot_speed * Time.deltaTime );
		camera_leash.crane.current += Input.GetAxis("RStickV") * camera_leash.rise_speed * Time.deltaTime;
	}

	private void update_snowball()
	{
		Vector3 move_vector = _snowball_previous_pos - snowball.transform.position;
		
		// Growth is the horizontal distance rolled since the last step times snowball_grow_speed,
		// added to every axis; rolling 0.2 units at 0.5 adds 0.1.
		float d = Vector3.Distance( Vector3.zero, new Vector3( move_vector.x, 0, move_vector.z ) ) * snowball_grow_speed;
		snowball.transform.localScale += new Vector3( d, d, d );
		
		// Drag falls as the ball grows, e.g. scale 2 gives drag 0.5.
		snowball.drag = 1f / snowball.transform.localScale.x;
		
		_snowball_previous_pos = snowball.transform.position;
		
		// The trail sits half the y scale minus 0.1 below the centre and its width is half the x
		// scale, so it tracks the ball's size.
		float y = snowball.transform.localScale.y * 0.5f - 0.1f;
		snowball_trail.transform.position = snowball.transform.position - new Vector3(0, y, 0);
		snowball_trail.startWidth = snowball.transform.localScale.x * 0.5f;
	}
	
	private void snowfield_update()
	{
		move_kid();

		update_snowball();

		camera_leash.position = kid.transform.position + new Vector3(0, camera_leash.crane.current, 0);
		camera_leash.camera_pos.LookAt( snowball.transform );
		
		mainCamera.transform.position = camera_leash.camera_pos.position;
		mainCamera.transform.rotation = camera_leash.camera_pos.rotation;
	}
	
	private void spawn_igloo_check()
	{
		float dist = Vector2.Distance( Vector2.zero, globals.xz( snowball.transform.position ) );
		
		// The igloo's own starting scale is the size the snowball must reach; the igloo then takes
		// the ball's scale and its ground position.
		if(snowball.transform.localScale.x >= igloo.transform.localScale.x
		   && dist < igloo_max_dist_from_center)
		{
			igloo.transform.position = new Vector3( snowball.transform.position.x, 0, snowball.transform.position.z );
			igloo.transform.localScale = snowball.transform.localScale;
			
			snowball.gameObject.SetActive( false );
			igloo.gameObject.SetActive( true );
			
			float y_rot = globals.get_y_angle( mainCamera.transform.position, igloo.transform.position );
			igloo.transform.eulerAngles = new Vector3(0, y_rot, 0);
			
			state = StateEnum.igloo;
		}
	}
	
	private void enter_igloo_check()
	{
		float dist = Vector2.Distance( globals.xz( kid.transform.position ), globals.xz( igloo.transform.position ) );
		float angle = globals.angle_diff( igloo.camera_pos.eulerAngles.y, mainCamera.transform.eulerAngles.y );
		
		
		// Entry needs the kid within half the igloo's x scale, measured on the ground plane, and
		// the camera yaw within igloo_enter_angle of the igloo camera's yaw.
		if(dist < igloo.transform.localScale.x / 2 && angle < igloo_enter_angle)
		{
			state = StateEnum.transition;
			
			_previous_camera_pos = mainCamera.transform.position;
			_previous_camera_rot = mainCamera.transform.rotation;
			
			_progress = 0;
		}
	}
	
	private void palace_update()
	{
		Vector3 move_vector = mainCamera.transform.TransformDirection( Input.GetAxis( "Horizontal" ), 0, Input.GetAxis( "Vertical" ) );
		Vector3 look_vector = new Vector3( Input.GetAxis("RStickV"), Input.GetAxis("RStickH") ) * camera_leash.rot_speed * Time.deltaTime;
		
		// Moving palace.camera_pos and having the camera follow it lets end_palace blend from that
		// point.
		palace.camera_pos.position += new Vector3( move_vector.x, 0, move_vector.z ) * palace.move_speed * Time.deltaTime;
		
		mainCamera.transform.eulerAngles = globals.clamp_euler_xz( mainCamera.transform.eulerAngles + look_vector, 85 );
		mainCamera.transform.position = palace.camera_pos.position;
	}
	
	private void FixedUpdate()
	{
		switch(state)
		{
		case StateEnum.start:
			
			fadeOut.alpha -= Time.deltaTime;
			
			if(fadeOut.alpha <= 0f)
			{
				state = StateEnum.snowball;
			}
			
			break;
			
		case StateEnum.snowball:
			
			snowfield_update();
			
			spawn_igloo_check();
			
			break;
			
			
		case StateEnum.igloo:
			
			snowfield_update();
			
			enter_igloo_check();
			
			break;
			
		case StateEnum.transition:
			
			// The blend takes igloo_enter_duration seconds; the camera then snaps to the palace
			// start pose.
			_progress += Time.deltaTime / igloo_enter_duration;
			
			mainCamera.transform.position = Vector3.Lerp( _previous_camera_pos, igloo.camera_pos.position, _progress );
			mainCamera.transform.rotation = Quaternion.Slerp( _previous_camera_rot, igloo.camera_pos.rotation, _progress );
			
			if( _progress >= 1 )
			{
				snowfield.SetActive( false );
				
				palace.gameObject.SetActive( true );
				
				mainCamera.transform.position = palace.camera_pos.position;
				mainCamera.transform.rotation = palace.camera_pos.rotation;
				
				state = StateEnum.palace;
			}
			
			break;
			
		case StateEnum.palace:
			
			palace_update();
			
			// Reaching throne_dist of the ending pose starts the closing blend, which reuses
			// igloo_enter_duration.
			if(Vector3.Distance(mainCamera.transform.position, palace.ending_camera_pos.position) < palace.throne_dist)
			{
				_progress = 0;
				
				// The view the player turned to is saved so the blend starts from it.
				_previous_camera_rot = mainCamera.transform.rotation;
				
				state = StateEnum.end_palace;
			}
			
			break;

		case StateEnum.end_palace:

			_progress += Time.deltaTime / igloo_enter_duration;
			
			mainCamera.transform.position = Vector3.Lerp( palace.camera_pos.position, palace.ending_camera_pos.position, _progress );
			mainCamera.transform.rotation = Quaternion.Slerp( _previous_camera_rot, palace.ending_camera_pos.rotation, _progress );
			
			if(_progress >= 1)
			{
				state = StateEnum.cocoa;
				
				palace.cocoa.Play();
				
				palace.cocoa.GetComponent<AudioSource>().Play();
			}
			
			break;
			
		case StateEnum.cocoa:

			// Waits for the cocoa animation to finish before switching to the kitchen.
			if(!palace.cocoa.isPlaying)
			{
				state = StateEnum.kitchen;
				
				palace.gameObject.SetActive( false );
				kitchen.gameObject.SetActive( true );
				
				mainCamera.transform.position = kitchen.camera_pos.position;
				mainCamera.transform.rotation = kitchen.camera_pos.rotation;
				
				slurp_sound.Play();
			}
			
			break;
			
		case StateEnum.kitchen:
			
			mainCamera.transform.position = kitchen.camera_pos.position;
			mainCamera.transform.rotation = kitchen.camera_pos.rotation;
			
			// The fade waits for the kitchen camera's animation to stop; the camera is re-copied
			// each step so it follows that animation.
			if(!kitchen.camera_pos.GetComponent<Animation>().isPlaying)
			{
				fadeOut.alpha += Time.deltaTime;
				
				if(fadeOut.alpha >= 1)
				{
					LoadNextScene();
				}
			}
			break;
		}

		debugLabel.text = state.ToString();
	}
	
}
