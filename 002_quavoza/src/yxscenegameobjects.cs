/*
 * Holds inspector-assigned shared assets: a base animator controller, two materials and a default
 * font, with no behaviour of its own.
 */
using UnityEngine;
using quavoza;

public class yxscenegameobjects:MonoBehaviour
{
  public RuntimeAnimatorController baseController;
  public Material Material_Sprites_Default;
  public Material Material_GrayColor;
  public Font defaultFont;
}
