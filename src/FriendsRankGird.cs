/*
 * One row of the friend ranking. data fills the row from a User, keeps that user in us, and picks
 * the background by whether it is the player's own id. OpenPk opens the PK panel for us through
 * FriendsRankChild.instance and FreeOrPk.instance. It uses this row's gift marker to choose which
 * of the panel's two free controls is visible.
 */
using AceUnityTool.engineEx.UI.layout;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
/// <summary>
/// 好友排行格子
/// </summary>
public class FriendsRankGird : MonoBehaviour  {
  [SerializeField] Text idTxt;
  [SerializeField] Text nameText;
  [SerializeField] Text scoreTxt;
  [SerializeField] Sprite baseSprite;
  [SerializeField] Sprite meSprite;
  [SerializeField] Image bg;
  [SerializeField] Image head;
  public User us;
  /// <summary>
  /// Its visibility is set by FriendsRankChild from GameCache.send.
  /// </summary>
  [SerializeField]
  public GameObject gift;
  public void data(int rank,User u)
  {
    us = u;
    idTxt.text = rank+"";
    nameText.text = Tool.GetString(u.name);
    head.sprite = ABLoader.LoadSprite(this, spriteType.Head, u.head + "");
    scoreTxt.text = "" + u.HighScore;
    if (u.id == GameCache.user.id)
    {
      bg.sprite = meSprite;
    }
    else
    {
      bg.sprite = baseSprite;
    }
  }

  //打开PK面板
  public void OpenPk()
  {
    FriendsRankChild.instance.OpenPk();
    FreeOrPk.instance.data(us);
    // An active marker shows free and hides freeButton; an inactive one does the reverse.
    if (gift.activeSelf)
    {
      FreeOrPk.instance.free.gameObject.SetActive(true);
      FreeOrPk.instance.freeButton.gameObject.SetActive(false);
    }
    else
    {
      FreeOrPk.instance.free.gameObject.SetActive(false);
      FreeOrPk.instance.freeButton.gameObject.SetActive(true);
    }
  }
  /// <summary>
  /// Opens the PK panel for us after a 0.08 second wait.
  /// </summary>
  IEnumerator Test()
  {
    yield return new WaitForSeconds(0.08f);
    FriendsRankChild.instance.OpenPk();
    FreeOrPk.instance.data(us);
  }
  public void SendBack(ResultDTO<int[]> data)
  {
    switch (data.state)
    {
      case 0:
        Debug.Log(data.result.Length);
        for (int i = 0; i < data.result.Length; i++)
        {
          GameCache.send.Add(data.result[i]);

        }
        // The scan stops at the first entry equal to us.id with free shown. If none matches,
        // freeButton is left shown, and an empty list leaves the panel unchanged.
        for (int coun = 0; coun < GameCache.send.Count; coun++)
        {
          if (GameCache.send[coun] != us.id)
          {
            FreeOrPk.instance.free.gameObject.SetActive(false);
            FreeOrPk.instance.freeButton.gameObject.SetActive(true);
          }
          else
          {
            FreeOrPk.instance.free.gameObject.SetActive(true);
            FreeOrPk.instance.freeButton.gameObject.SetActive(false);
            return;
          }
        }
        break;
      default:
        break;
    }


  }
}
