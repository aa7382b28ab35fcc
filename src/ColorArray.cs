/*
 * Picks a random color for a skin id from the skin table's prepared myColors array, or returns an
 * all-zero color when none is available.
 */
using UnityEngine;
using SydaTia.Game;

public class ColorArray : MonoBehaviour
{

    public Material myMaterial;

    void Start()
    {
    }

    void Update()
    {

    }
    public Color LoadColorFromTable(int index)
    {
        TDSkin skinTable = TDSkinTable.GetData(index);

        if (skinTable == null || skinTable.myColors == null)
        {
            Debug.Log("error!");
            return default(Color);
        }

        // Unity's integer Random.Range excludes its upper bound, so every entry of myColors can be
        // chosen.
        return skinTable.myColors[Random.Range(0, skinTable.myColors.Length)];
    }
}
