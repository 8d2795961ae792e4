using UnityEngine;

/// <summary>
/// Holds no behaviour yet.
/// </summary>
public class LevelController : MonoBehaviour
{

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


}
