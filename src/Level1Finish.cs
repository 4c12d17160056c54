using UnityEngine;

public class Level1Finish : MonoBehaviour
{
    bool one, two, three;
    // Start is called before the first frame update
    void Start()
    {
        
    }

   
    void Update()
    {
                
        // The level completes only while all three finish triggers are occupied at once. Leaving
        // any one of them clears its flag.
        if (one&&two&&three)
        {
            GameManager.Instance.Objectives = 0;
            // Objectives is forced to 0 so that LevelCheck takes the completed branch. The level
            // completes once: this component then stops updating.
            GameManager.Instance.LevelCheck();
            enabled = false;
           
            
        }
      
    }
    void OnTriggerEnter(Collider col)
    {
        // Triggers are matched by exact GameObject name, so renaming them stops completion.
        if (col.gameObject.name == "finish1")
        {            
            one = true;
        }
        if (col.gameObject.name == "finish2")
        {
            two = true;
        }
        if (col.gameObject.name == "finish3")
        {
            three=true;
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.name == "finish1")
        {
            one = false;
        }
        if (col.gameObject.name == "finish2")
        {
            two = false;
        }
        if (col.gameObject.name == "finish3")
        {
            three = false;
        }
    }
}
