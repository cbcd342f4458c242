/*
 * Declares three unassigned PlayerAnimationController fields; Awake and Start are empty.
 */
using UnityEngine;

public class ActionController:MonoBehaviour
{
	PlayerAnimationController weapon;
    PlayerAnimationController role;
    PlayerAnimationController wing;
    void Awake(){

    }
    void Start(){
    }
    
} 
