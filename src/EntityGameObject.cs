/*
 * Exposes the owning GameObject's active state and SetActive on the component itself, for derived
 * entities.
 */
using UnityEngine;

public class EntityGameObject : MonoBehaviour
{
    public bool activeSelf { get { return gameObject.activeSelf; } }
    public bool activeInHierarchy { get { return gameObject.activeInHierarchy; } }

    public void SetActive(bool value)
    {
        gameObject.SetActive(value);
    }
}
