/*
 * Each frame, casts a ray along this object's forward axis and places the spawn sprite 0.02 units
 * above the hit point; with no hit, the sprite keeps its last position.
 */
using UnityEngine;

public class SpawnTarget : MonoBehaviour
{
    public RaycastHit hit;
    public Transform groundPlane;
    public Transform spawnSprite;

    void Start()
    {
        
    }

    public void OnEnable()
    {
        
    }
    void Update()
    {
        if (Physics.Raycast(transform.position, transform.forward, out hit))
        {
            spawnSprite.position = hit.point + new Vector3(0, 0.02f, 0);
        }
    }

    private static Quaternion GyroToUnity(Quaternion q)
    {
        return new Quaternion(q.x, q.y, -q.z, -q.w);
    }
}
