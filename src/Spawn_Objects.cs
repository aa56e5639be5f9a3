/*
 * Spawns a random prefab from Spawner_Objs at a random point of Object_Transforms every 4 s,
 * starting 1 s after Start (for example at 1, 5 and 9 s). Each clone is parented under
 * Clones_Parent.
 */
using UnityEngine;

public class Spawn_Objects : MonoBehaviour
{
    public Transform[] Object_Transforms;
    public GameObject[] Spawner_Objs;
    public GameObject Clones_Parent;

    float time_;
    float rate_;

    void Awake()
    {
        time_ = 1f;
        rate_ = 4.0f;
    }

    void Start()
    {
        InvokeRepeating("Spawn_Vehicle", time_, rate_);
    }

    public void Spawn_Vehicle()
    {
        // Both arrays must be non-empty; the int Random.Range excludes its upper bound, so every
        // index can be picked.
        Transform t = Object_Transforms[Random.Range(0, Object_Transforms.Length)];
        GameObject spawners = Spawner_Objs[Random.Range(0, Spawner_Objs.Length)];
        GameObject go = Instantiate(spawners, t.transform.position, t.transform.rotation) as GameObject;
        go.gameObject.SetActive(true);
        go.transform.parent = Clones_Parent.transform;
    }
}
