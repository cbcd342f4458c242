/*
 * Declares the animations a role must play. Each play method takes an optional end callback, the
 * attack and skill methods also take a middle callback, and all of these default to null.
 */
using UnityEngine;
using UnityEngine.Events;

public interface RoleAnimation
{
    void FightIdle(UnityAction endEvent = null);
    void Run(UnityAction endEvent = null);
    void Atk(UnityAction endEvent = null, UnityAction middle = null);
    void Idle(UnityAction endEvent = null);
    void IdleShow(UnityAction endEvent = null);
    void Hit(UnityAction endEvent = null);
    void Death(UnityAction endEvent = null);
    void Skill(UnityAction endEvent = null, UnityAction middle = null);
    void BigSkill(UnityAction endEvent = null, UnityAction middle = null);

    Material ChangeShader(Material mat);
 }
