using UnityEngine;

/// <summary>
/// Holds no behaviour yet.
/// </summary>
public class ItemGenerator : MonoBehaviour
{
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

}
