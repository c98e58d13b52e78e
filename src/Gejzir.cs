/*
 * Starts a geyser cycle when a Player or Enemy enters the trigger. After 2 s the gejzir object
 * turns on, and at 6 s it turns off while the timer and trigger reset.
 */
using UnityEngine;

public class Gejzir : MonoBehaviour
{
    public GameObject gejzir;
    public bool triggered;
    public float timer;

    // Start is called before the first frame update
    void Start()
    {
        gejzir.SetActive(false);
        triggered=false;
        timer=0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        if(triggered){
            timer+=Time.deltaTime;
        }
        if(timer>=2){
            gejzir.SetActive(true);
        }
        if(timer>=6){
            gejzir.SetActive(false);
            triggered=false;
            timer=0.0f;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag =="Player" || collision.tag == "Enemy"){
            triggered=true;
        }
    }
}
