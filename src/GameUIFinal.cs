/*
 * Holds the code-to-parent map that GameUI.Create reads, plus the integer codes of each UI screen.
 * The map is created empty in the static constructor, and nothing here adds entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUIFinal
{

  public static Dictionary<int, int> uiParent;

  static GameUIFinal()
  {
    uiParent = new Dictionary<int, int>();
  }
}
public class UICode
{
    /// <summary>
    /// Each value is the code given to Create, which also names the prefab, e.g. GameTips 14 loads
    /// UIPrefab/UI_14.
    /// </summary>
    public const int PLAYER = 0;
    public const int RANK = 1;
    public const int MISSION = 2;
    public const int REWARD = 3;
    public const int FIGHT_READY = 4;
    public const int PAY = 5;
    public const int FIRST_PAY = 6;
    public const int Music = 7;
    public const int Sign = 8;
    public const int Friends = 9;
    public const int PVP = 10;
    public const int SetUpMusic = 11;
    public const int FIRST = 12;
    public const int Gift = 13;
    public const int GameTips = 14;
    public const int InfoPanel = 15;
}
