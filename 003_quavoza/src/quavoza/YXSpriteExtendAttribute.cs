using UnityEngine;

namespace quavoza
{
    /// <summary>
    /// The extended attribute of one UI item (a cut of a sprite frame): its type and parameters
    /// from the sprite data, its positions, and the runtime state of the UI drawing it.
    /// </summary>
    public class YXSpriteExtendAttribute
    {
        public long itemId;
        /// <summary>A YXNewUIExtendAttribute.ITEM_TYPE value.</summary>
        public int type;
        public int frameIndex;
        public int cutIndex;
        /// <summary>0 normal, 1 pressed; the index of the image pair drawn.</summary>
        public int itemState;
        /// <summary>Set while the item's frame is the UI's action frame.</summary>
        public bool isActiveFrame;
        public float[] itemLocalPos;
        public float[] uiLocalPos;
        public float[] uiWorldPos;
        public float[] anchorXY;
        public string[] stringParametric;
        public int[] intParametric;
        public string exParametric;
        public Vector2 GameObjectAnchor;
        public float GameObjectZPos;
        /// <summary>When set, the item is shown as GameObjects on this layer instead of drawn.</summary>
        public string GameObjectLayerName;
        public GameObject[] gameObject;
        public int drawExtraParameter;
        public Image tempImage;
        /// <summary>The item's animated sprite (a BrewGameSprite), made when first drawn.</summary>
        public object tempSp;
        public object tempData;
        /// <summary>playTimes[0]: plays left before the display flag flips.</summary>
        public int[] playTimes;

        private bool displayed = true;

        public YXSpriteExtendAttribute(int type, int frameIndex, int cutIndex)
        {
            this.type = type;
            this.frameIndex = frameIndex;
            this.cutIndex = cutIndex;
        }

        /// <summary>
        /// A copy with its own parameter arrays and no GameObjects, sprite or temporary data.
        /// </summary>
        public static YXSpriteExtendAttribute clone(YXSpriteExtendAttribute src)
        {
            YXSpriteExtendAttribute ea = (YXSpriteExtendAttribute)src.MemberwiseClone();
            ea.stringParametric = src.stringParametric == null ? null : (string[])src.stringParametric.Clone();
            ea.intParametric = src.intParametric == null ? null : (int[])src.intParametric.Clone();
            ea.playTimes = src.playTimes == null ? null : (int[])src.playTimes.Clone();
            ea.itemLocalPos = src.itemLocalPos == null ? null : (float[])src.itemLocalPos.Clone();
            ea.uiLocalPos = src.uiLocalPos == null ? null : (float[])src.uiLocalPos.Clone();
            ea.uiWorldPos = src.uiWorldPos == null ? null : (float[])src.uiWorldPos.Clone();
            ea.anchorXY = src.anchorXY == null ? null : (float[])src.anchorXY.Clone();
            ea.gameObject = null;
            ea.tempSp = null;
            ea.tempData = null;
            return ea;
        }

        /// <summary>Shows or hides the item, with its GameObjects.</summary>
        public void setDisplayed(bool displayed1)
        {
            displayed = displayed1;
            if (gameObject == null)
            {
                return;
            }
            for (int i = 0; i < gameObject.Length; i++)
            {
                if (gameObject[i] != null)
                {
                    gameObject[i].SetActive(displayed1);
                }
            }
        }

        public bool isDisplayed()
        {
            return displayed;
        }

        /// <summary>Its own rect {x, y, w, h}, used in place of the sprite's cut rect.</summary>
        public void setItemPos(float[] pos)
        {
            itemLocalPos = pos;
        }

        /// <summary>
        /// Once a frame before drawing: keeps the GameObjects' visibility in step with the display
        /// flag while the frame is shown.
        /// </summary>
        public void run()
        {
            if (gameObject == null)
            {
                return;
            }
            for (int i = 0; i < gameObject.Length; i++)
            {
                if (gameObject[i] != null && !displayed && gameObject[i].activeSelf)
                {
                    gameObject[i].SetActive(false);
                }
            }
        }

        public bool getIsGameObject()
        {
            return GameObjectLayerName != null;
        }

        /// <summary>Whether the item takes input: shown, and on the UI's action frame.</summary>
        public bool isActive()
        {
            return displayed && isActiveFrame;
        }

        public void dispose()
        {
            if (gameObject != null)
            {
                for (int i = 0; i < gameObject.Length; i++)
                {
                    if (gameObject[i] != null)
                    {
                        Object.Destroy(gameObject[i]);
                    }
                }
            }
            gameObject = null;
            tempImage = null;
            tempSp = null;
            tempData = null;
        }
    }
}
