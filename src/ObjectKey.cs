/*
 * A key the player switches on by looking at it and pressing action. Turning on hides it, bursts
 * particles, plays a 3D one-shot and makes the manager recount; turning off reverses this.
 */
using UnityEngine;

public class ObjectKey : EntityTransform
{
    ObjectKeyManager manager;

    public bool on;
    public ParticleSystem particles;
    public AudioClip onSFX;
    public AudioClip offSFX;

    void OnEnable()
    {
        on = false;
    }
    void Start()
    {
        manager = Game.Get<ObjectKeyManager>();
        // Reparented so the particles still play after the key hides itself.
        particles.transform.SetParent(manager.transform);
    }

    public void TurnOn()
    {
        SetActive(false);
        on = true;
        particles.Emit(30);
        manager.ButtonTurnedOn();
        AudioSystem.PlaySFXOneShot(position, onSFX);
    }
    public void TurnOff()
    {
        SetActive(true);
        on = false;
        particles.Emit(10);
        manager.ButtonTurnedOff();
        AudioSystem.PlaySFXOneShot(position, offSFX);
    }

    public void Look(Vector3 direction)
    {
        transform.LookAt(position + direction, Vector3.up);
    }
}
