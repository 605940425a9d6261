/*
 * Moves a CharacterController by a velocity kept in the public move field across frames. Move sets
 * the horizontal speed from its inputs on each call and applies Gravity to the vertical speed.
 * Jump sets an upward speed only while grounded.
 */
using UnityEngine;

public class EntityCharacterController : EntityTransform
{
    [Header("Character Controller")]
    [SerializeField] protected float _gravity;
    [SerializeField] protected CharacterController _characterController;

    public Vector3 move;
    [SerializeField] protected Vector3 _speed;

    public Vector3 speed { get { return _speed; } }

    public bool grounded { get { return _characterController.isGrounded; } }
    public CharacterController characterController { get { return _characterController; } }

    public void Jump(bool value)
    {
        if (!_characterController.isGrounded)
            return;

        if (value)
            move.y = _speed.y;
    }

    public void Move (float x, float z)
    {
        move.x = x*_speed.x;
        move.z = z*_speed.z;

        Gravity();

        _characterController.Move(move * Time.deltaTime);
    }

    public void Gravity()
    {
        if (grounded)
        {
            // Landing drops the fall's speed; a small pull of at most 1 per second keeps the
            // controller pressed to the floor while grounded.
            move.y = Mathf.Max(move.y - 1f*Time.deltaTime, -1f);
            return;
        }

        if (_characterController.velocity.y > 0)
        {
            // Rising uses 80% of gravity, so a _gravity of 20 removes 16 per second until the
            // controller starts falling.
            move.y -= _gravity*0.8f*Time.deltaTime;
            return;
        }

        move.y -= _gravity*Time.deltaTime;
    }
}
