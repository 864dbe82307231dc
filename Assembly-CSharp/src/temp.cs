using UnityEngine;
using UnityEngine.UI;

public class temp : MonoBehaviour
{
    Text lbl;

    // Use this for initialization
    void Start()
    {
    
        lbl = gameObject.GetComponent<Text>();
        // Shows the current scene name. Needs a Text on the same object.
        lbl.text = Application.loadedLevelName;
    }

    void scaleTarget()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    
    }

}
