/*
 * Hides a mesh and plays its MeshExploder effect once the object it watches is spent. That object
 * is a bullet whose pow has dropped to zero or a basicDrone whose health has dropped to zero.
 * breakableBullet selects which one, and the component is disabled outside scene index 3.
 */
using UnityEngine;

public class cpuExprode : MonoBehaviour
{
    public GameObject controlObj;
    private basicDrone bdSc;
    private bullet bltSc;
    private MeshExploder myExp;
    private MeshRenderer myRenderer;
    private bool onceSw;
    public bool breakableBullet;

    // Use this for initialization
    void Start()
    {
        if ( Application.loadedLevel != 3 )
        {
            this.enabled = false;
        }
        else
        {
            if ( breakableBullet )
            {
                bltSc = controlObj.GetComponent<bullet>();
            }
            else
            {
                bdSc = controlObj.GetComponent<basicDrone>();
            }
            myExp = GetComponent<MeshExploder>();
            myRenderer = GetComponent<MeshRenderer>();
            onceSw = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The renderer is hidden on every such frame, even with config.breakEffect off, while
        // onceSw limits the explosion to once.
        if ( breakableBullet )
        {
            if ( bltSc.pow <= 0 )
            {
                myRenderer.enabled = false;
                if ( ( myExp != null ) && config.breakEffect && !onceSw )
                {
                    myExp.Explode();
                    onceSw = true;
                }
            }
        }
        else
        {
            if ( bdSc.health <= 0 )
            {
                myRenderer.enabled = false;
                if ( ( myExp != null ) && config.breakEffect && !onceSw )
                {
                    myExp.Explode();
                    onceSw = true;
                }
            }
        }
    }
}
