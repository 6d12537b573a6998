using UnityEngine;

/// <summary>
/// Attached to launched copies, with no behaviour of its own.
/// </summary>
public class MoneyShoot : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
