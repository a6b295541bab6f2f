using UnityEngine;

public class spring_kid_behavior : moveable_kid_behavior {
    // Start is called before the first frame update
    void Start () {
        
    }
    
    // Update is called once per frame
    void Update () {
        // Only turns the kid; moving it is up to spring_maingame_behavior.
        update_rotation();
    }
}
