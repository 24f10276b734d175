using UnityEngine;

public class CustomizablePart : MonoBehaviour
{
    public CustomizablePosition PositionType;
    public Customizables PartId;
    /// <summary>
    /// Remembers the last applied part so repeat calls with the same id skip rebuilding the model
    /// or texture.
    /// </summary>
    private Customizables LastPartId;
    public bool SwitchTextureOnly;

    [InspectorButton("UpdateChildBtn")]
    public string UpdButton;

    void Start()
    {
        UpdateChild();
    }

    void UpdateChildBtn()
    {
        // Applies the PartId set in the inspector rather than the saved setting, so a part can be
        // previewed from the editor button.
        UpdateChildDo(PartId);
    }

    public void UpdateChild()
    {
        UpdateChildDo(Dependencies.Get<Persistent>().SavedData.CustomizeSettings.GetSetting(PositionType));
    }

    void UpdateChildDo(Customizables partId)
    {
        PartId = partId;

        if (LastPartId == PartId) return;
        LastPartId = PartId;

        if (SwitchTextureOnly)
        {
            var customizeTextureMap = Dependencies.Get<CustomizeTextureMap>();
            Texture texture = customizeTextureMap.Get(PartId);

            // With no mapped texture the renderer is hidden and the old texture is left on the
            // material.
            GetComponent<Renderer>().enabled = texture != null;

            if (texture == null) return;

            GetComponent<Renderer>().material.mainTexture = texture;
        }
        else
        {
            // Removes every existing child before attaching a new one, so only one part model
            // stays under this object.
            for (int i = transform.childCount - 1; i >= 0; i--)
            {
                Destroy(transform.GetChild(i).gameObject);
            }

            var customizeMap = Dependencies.Get<CustomizeMap>();
            if (customizeMap.Get(PartId) == null) return;
            GameObject go = Instantiate(customizeMap.Get(PartId));
            // Passing false keeps the prefab's local position, rotation and scale relative to this
            // part.
            go.transform.SetParent(transform, false);
        }
    }
}
