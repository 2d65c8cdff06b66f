using UnityEngine;
using quavoza;

/// <summary>
/// The legacy level's tile map. It is a YXEditMap loaded from the map's own files (MAPLoadType_0);
/// mpdata ties it to the scene that shows it.
/// </summary>
public class YXGameEditMap : YXEditMap
{
    public MapData mpdata;

    public YXGameEditMap(int sceneIndex, string mapFileName, int viewW, int viewH, bool unlimiteds, bool autoFills, int backColors,
        bool useshowmask, Vector2 scale, int[][] imgNewToIndex, int[][] cutIndexTo, int[][] cutMapcutType, bool zommimg,
        float viewxBili, bool alignWidthClipRect, bool setZ)
        : base(sceneIndex, mapFileName, viewW, viewH, unlimiteds, autoFills, backColors, useshowmask, scale, imgNewToIndex,
            cutIndexTo, cutMapcutType, zommimg, MAPLoadType_0, alignWidthClipRect, setZ)
    {
        mpdata = new MapData(this, viewxBili);
    }

    /// <summary>The map's link to its scene.</summary>
    public class MapData
    {
        public readonly YXGameEditMap map;
        /// <summary>Share of the view width the map shows (1 = the whole view).</summary>
        public readonly float viewxBili;
        public Scene scen;

        public MapData(YXGameEditMap map1, float viewxBili1)
        {
            map = map1;
            viewxBili = viewxBili1;
        }

        public void init(Scene scen1)
        {
            scen = scen1;
        }
    }
}
