/*
 * Places a cloud at height fHeight with a random x and mirror, sizing and tinting it by how far
 * below fMaxHeight it sits.
 */
using UnityEngine;

public class UICloudeMgr : MonoBehaviour
{
   
    public UISprite spriteCloud;
    public float scale;
    void Update()
    {
    }

    public void Init(float fHeight, float fMaxHeight)
    {
        
        transform.localPosition = new Vector3(-200 + Util.GetRandom(0, 400) + (Util.GetRandom(1, 2) == 1 ? -250 : 250), fHeight, 0.0f);


        // fMaxHeight must be nonzero. Example: fHeight 250 of 1000 gives 0.75, so scale 2.75.
        float fRate = (fMaxHeight - fHeight) / fMaxHeight;




        scale = 3.0f - (1.0f - fRate);

        spriteCloud.color = new Color(0.3f + (0.8f * fRate), 0.4f + (0.85f * fRate), 0.8f + (0.25f * fRate), 1.0f);
        transform.localScale = new Vector3(Util.GetRandom(1, 2) == 1 ? scale : -1 * scale, scale, 1);
    }
}
