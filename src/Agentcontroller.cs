using UnityEngine;

/// <summary>
/// Sits beside a passenger's NavMeshAgent, disabled until the pickup point enables it, and then
/// walks the passenger to target.
/// </summary>
public class Agentcontroller : MonoBehaviour
{
    public Transform target;

    void Start()
    {
        GetComponent<NavMeshAgent>().SetDestination(target.position);
    }
}
