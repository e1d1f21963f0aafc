/*
 * Hides the boss mesh 0.8 s after the shared boss health reaches zero, and plays the MeshExploder
 * effect when config.breakEffect is on. It only works in scene index 3. When health rises above
 * zero again, the renderer and timer are reset.
 */
using UnityEngine;

public class bossExplode : Photon.MonoBehaviour
{
    private MeshExploder myExp;
    private bool onceSw;
    private MeshRenderer myRenderer;
    private float breakTimer;
    private string tempID;
    public bossCPU mainSc;

    void Start()
    {
        if ( Application.loadedLevel != 3 )
        {
            this.enabled = false;
        }
        else
        {
            myExp = GetComponent<MeshExploder>();
            myRenderer = GetComponent<MeshRenderer>();
            breakTimer = 0;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if ( btlUImanage.bossHealth <= 0 )
        {
            breakTimer += Time.deltaTime;
            // onceSw keeps the explosion to once per break.
            if ( !onceSw && breakTimer >= 0.8f )
            {
                if ( ( myExp != null ) && config.breakEffect )
                {
                    myExp.Explode();
                }
                onceSw = true;
                myRenderer.enabled = false;
            }
        }
        else
        {
            onceSw = false;
            myRenderer.enabled = true;
            breakTimer = 0;
        }
    }



}
