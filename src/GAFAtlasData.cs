/*
 * Stores an imported GAF texture atlas: its scale plus two maps keyed by id, one to texture sets
 * and one to atlas elements. The lookups return null for unknown ids instead of throwing, while
 * texturesData exposes the map itself.
 */
using System.Collections.Generic;

public class GAFAtlasData
{
    private float m_Scale;
    private Dictionary<uint, GAFTexturesData> m_TexturesData;
    private Dictionary<uint, GAFAtlasElementData> m_Elements;

    //----------------------------------------------------------------------------------------------
    public GAFAtlasData(float _Scale, Dictionary<uint, GAFTexturesData> _TexturesData, Dictionary<uint, GAFAtlasElementData> _Elements)
    {
        // The dictionaries are kept as passed, not copied, so later changes by the caller show
        // through. A null map makes the lookups throw.
        m_Scale = _Scale;
        m_TexturesData = _TexturesData;
        m_Elements = _Elements;
    }

    //----------------------------------------------------------------------------------------------
    public GAFTexturesData getAtlas(uint _AtlasID)
    {
        // Checking first turns a missing id into null, so callers must test the result.
        if (m_TexturesData.ContainsKey(_AtlasID))
        {
            return m_TexturesData[_AtlasID];
        }

        return null;
    }

    //----------------------------------------------------------------------------------------------
    public GAFAtlasElementData getElement(uint _ElementID)
    {
        if (m_Elements.ContainsKey(_ElementID))
        {
            return m_Elements[_ElementID];
        }

        return null;
    }

    //----------------------------------------------------------------------------------------------
    public float scale
    {
        get { return m_Scale; }
    }

    //----------------------------------------------------------------------------------------------
    public Dictionary<uint, GAFTexturesData> texturesData
    {
        get { return m_TexturesData; }
    }

    //----------------------------------------------------------------------------------------------
}
