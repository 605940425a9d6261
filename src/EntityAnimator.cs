/*
 * Wraps an Animator so that Play keeps one bool parameter switched on at a time. It forwards
 * attack start and end to delegates, and plays a random footstep clip through AudioSystem at the
 * left or right foot transform, which SetLeftFoot and SetRightFoot can reassign.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class EntityAnimator : MonoBehaviour
{
    public delegate void OnAttackStarted();
    public OnAttackStarted onAttackStarted;

    public delegate void OnAttackEnded();
    public OnAttackEnded onAttackEnded;

    [SerializeField] protected AudioClip[] _clip;

    [SerializeField] protected string _active;
    [SerializeField] protected Animator _animator;
    [SerializeField] protected Transform _leftFoot;
    [SerializeField] protected Transform _rightFoot;

    public void SetFloat(string name, float value)
    {
        _animator.SetFloat(name, value);
    }

    public void Play(string name)
    {
        if (null == _animator)
            return;

        // The previous bool is cleared before the new one is set, so at most one bool named
        // through Play stays true; an empty name only clears.
        if (_active != string.Empty)
        {
            _animator.SetBool(_active, false);
        }

        _active = name;

        if (_active != string.Empty)
        {
            _animator.SetBool(_active, true);
        }
    }

    private void AttackStarted()
    {
        if (onAttackStarted != null)
            onAttackStarted();
    }

    private void AttackEnded()
    {
        if (onAttackEnded != null)
            onAttackEnded();
    }

    private void PlayFootstepLeft()
    {
        // The int overload of Random.Range excludes its upper bound, so i is a valid index while
        // _clip holds at least one clip.
        int i = UnityEngine.Random.Range(0, _clip.Length);
        AudioSystem.PlaySFXOneShot(_leftFoot.position, _clip[i]);
    }

    private void PlayFootstepRight()
    {
        int i = UnityEngine.Random.Range(0, _clip.Length);
        AudioSystem.PlaySFXOneShot(_rightFoot.position, _clip[i]);
    }

    public void SetLeftFoot(Transform leftFoot)
    {
        _leftFoot = leftFoot;
    }

    public void SetRightFoot(Transform rightFoot)
    {
        _rightFoot = rightFoot;
    }
}
