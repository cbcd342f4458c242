using UnityEngine;

/// <summary>
/// Holds three animation controller fields; Awake and Start do nothing.
/// </summary>
public class ActionController:MonoBehaviour
{
	PlayerAnimationController weaopn;
    PlayerAnimationController role;
    PlayerAnimationController wing;
    void Awake(){

    }
    void Start(){
    }
    
} 
