using UnityEngine;

public class ringChecker : MonoBehaviour
{
    /// <summary>
    /// Matches by exact object name, not tag.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        GameObject gameobject = collision.collider.gameObject;
        if (gameobject.name == "itemsPicker")
            Destroy(this.gameObject);
    }
}
