/*
 * A plain enemy: Start gives it one HP and its stats and adds it to the global enemy count, and
 * Update, after the shared base logic, only mirrors the sprite to face flagMuki.
 */
using UnityEngine;

public class EnemyZako00 : EnemyMaster
{
  //======================
  public GameObject AtcPrefab;

  private float AddTime;
  private bool grounded;
  private bool seached;
  private bool meeted;

  // Use this for initialization
  //----------------------------
  void Start()
  {
    base.Start();

    this.HP = 1;
    this.Speed = 2.0f;
    this.ActTime = 2.0f;
    this.Wizdom = 2;
    this.Point = 10;
    MainGameCtrl.EnemyCnt++;
  }
  // Update is called once per frame
  //-----------------------------
  void Update()
  {
    base.Update();

    if (MainGameCtrl.flagStart == false)
    {
      return;
    }
    //flagMuki

    transform.localScale = new Vector2(1.5f*flagMuki*-1, 1.5f);
  }

}
