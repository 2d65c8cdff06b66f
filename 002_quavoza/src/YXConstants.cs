/// <summary>Movement grids, directions and sprite states used by the path finder (quavoza.YXPath).</summary>
public static class YXConstants
{
    /// <summary>Grids: square tiles, 45-degree grids to the right and left, and the diamond grid.</summary>
    public const int MOVE_TYPE_NORMAL = 0, MOVE_TYPE_R45 = 1, MOVE_TYPE_L45 = 2, MOVE_TYPE_5PTO = 3;
    /// <summary>Directions as MySprite.moveTo steps them: 0-3 straight, 4-7 their diagonal forms.</summary>
    public const int DIR_LEFT = 0, DIR_RIGHT = 1, DIR_UP = 2, DIR_DOWN = 3, DIR_UL = 4, DIR_DR = 5, DIR_UR = 6, DIR_DL = 7;
    /// <summary>Action types (stand 0, move 1, as Scene passes them), the stand sub-action, and the
    /// find state that stops a path walk.</summary>
    public const sbyte SPRITE_STAND = 0, SPRITE_MOVE = 1, SPRITE_STAND_STAND = 0, SPRITE_MOVESTOP = 2;
}

/// <summary>Sprite attribute slots and move results (MySprite.moveTo returns 4 on arrival).</summary>
public static class YXSprite
{
    /// <summary>attribute[] slot holding a target cell packed as x &lt;&lt; 16 | y.</summary>
    public const int USER_VALUE = 8;
    public const int REACH_DEST = 4;
}

/// <summary>The "no value" mark and the path-finding states kept in YXSpriteOtherData.cfindState.</summary>
public static class BrewConstants
{
    public const int NOT_VA = -1;
    public const sbyte Sprite_Find_NO_Way = 0, Sprite_Find_UP = 1, Sprite_Find_OK = 2;
}

/// <summary>getCamera type of the front (main) camera; 1 is the buffer camera.</summary>
public static class ShadingTable
{
    public const int front = 0;
}
