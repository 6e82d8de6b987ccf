using UnityEngine;

/// <summary>
/// This class itself never reads boardObject, and Start and Update are empty.
/// </summary>
public class MetaBoardHolder : MonoBehaviour
{
    // This is a supplement to the MetaBoardCreator.
    // It holds the board object used for the meta boards.
    public GameObject boardObject;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
