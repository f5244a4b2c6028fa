/*
 * Fills one scene gallery cell, showing the thumbnail and title and enabling the button only if
 * the save data has seen the scene's scenario label.
 */
using UnityEngine;
using Utage;

[AddComponentMenu("Utage/Examples/SceneGalleryItem")]
[RequireComponent(typeof(ListViewItem))]
public class UtageUiSceneGalleryItem : MonoBehaviour
{
    public Sprite2D texture;
    public TextArea2D title;

    public float pixelsToUnits = 100.0f;
    public ListViewItem ListViewItem
    {
        get { return listViewItem ?? (listViewItem = GetComponent<ListViewItem>()); }
    }
    ListViewItem listViewItem;

    public void Init(AdvSceneGallerySettingData data, int index, AdvSystemSaveData saveData)
    {
        // The unlock state comes from saved gallery data, not from the setting row.
        bool open = saveData.GalleryData.CheckSceneLabels(data.ScenarioLabel);
        ListViewItem.IsEnableButton = open;
        if (!open)
        {
            // A locked scene hides the thumbnail by zeroing its alpha instead of deactivating it.
            texture.LocalAlpha = 0;
            title.text = string.Empty;
        }
        else
        {
            texture.SetTextureFile(data.ThumbnailPath, pixelsToUnits);
            title.text = data.Title;
        }
    }
}
