/*
 * Ends the map when the player enters after at least one kill, setting CharacterMovement.mapDone
 * and pausing play. With no kills it shows a message for 3 s instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Portal : MonoBehaviour
{
    public GameObject text;
    public float timer;
    // Start is called before the first frame update
    void Start()
    {
        text.SetActive(false);
        timer=3.0f;
    }

    // Update is called once per frame
    void Update()
    {   
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Player"){
            if(CharacterMovement.killCounter>0){
                // Coin watches mapDone to pay out the coins earned this run.
                CharacterMovement.mapDone=true;
                Debug.Log(CharacterMovement.mapDone);
                SceneManagementPlay.pause=true;
            }else{
                text.SetActive(true);
                StartCoroutine(showText());
            }
        }
    }
     IEnumerator showText(){
         yield return new WaitForSeconds(3.0f);
         text.SetActive(false);
    }
}
