namespace quavoza
{
    /// <summary>Anchor bits of the legacy menu, the same values as the YXGraphics anchors.</summary>
    [System.Flags]
    public enum yxAlign { yxCenter = 1, yxMiddle = 2, yxLeft = 4, yxRight = 8, yxTop = 16, yxBottom = 32 }

    /// <summary>Menu image indexes for YXResourceManager.getImage, in the order of the menu's image list.</summary>
    public enum titlepic { charset, arrowlefr, diagonal, suzi, voiceprompt, ui, MainTitle, MainTitle176, charsetup, arrowdown, arrowup, yuan, jian12, jian22 }
    public enum listpic { knight, upberarrow }
    public enum moenu911 { menusample }
    public enum suzi_pt { del, add }

    /// <summary>Prompt ids: each is the mvs.getPublicChar index of the prompt's text; 0 means no prompt.</summary>
    public enum setpicIndex { TiSiBackMainMenu = 1, TiSiGoBackToMain, TiSiExitGame, TiSiIsSetYinxiao, TiSiToSavezi, TiSiContinueDie, TiSiIfEnterAndScene, TiSiIsPassScene }

    /// <summary>Values of Scene.iswin: 0 while playing, 1 won.</summary>
    public enum isWinMarkType { win = 1 }
}
