/*
 * Fills one CG gallery cell, enabling and showing the thumbnail and open count only when at least
 * one image is unlocked.
 */
using UnityEngine;
using Utage;

[AddComponentMenu("Utage/Examples/UtageUiCgGalleryItem")]
[RequireComponent(typeof(ListViewItem))]
public class UtageUiCgGalleryItem : MonoBehaviour
{
    public Sprite2D texture;
    public TextArea2D count;

    public float pixelsToUnits = 100.0f;
    public ListViewItem ListViewItem
    {
        // Looked up once on first use and cached.
        get { return listViewItem ?? (listViewItem = GetComponent<ListViewItem>()); }
    }
    ListViewItem listViewItem;

    public void Init(AdvCgGalleryData data, int index)
    {
        // The assignment sets the button state and is also the branch condition.
        if (ListViewItem.IsEnableButton = 0<data.NumOpen)
        {
            texture.SetTextureFile(data.ThumbnailPath, pixelsToUnits);
            // Each number is right-aligned to width 2, so 3 of 10 shows " 3/10".
            count.text = string.Format("{0,2}/{1,2}", data.NumOpen,data.NumTotal);
        }
        else
        {
            texture.LocalAlpha = 0;
            count.text = string.Empty;
        }
    }
}
