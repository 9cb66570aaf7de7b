/*
 * Each physics frame, counts how long the body touches enemy or enemy-wheel layers. After enough
 * frames it hides the floaters and shows the trigger body. It switches back once the disabled
 * frames have passed and the triggers touch no enemy.
 */
using com.beltelor.LORVARELLib.Components.Interfaces;
using UnityEngine;

namespace Assets.Code.Cars {
  public class CollisionWithEnemyDisabler : MonoBehaviour{

    public Rigidbody2D body;
    public GameObject floaters;
    public Rigidbody2D triggers;
    public int collisionFrames;
    public int disabledFrames;

    readonly int layerMask =
      SRLayers.Enemy_Wheel.mask | SRLayers.Enemy.mask;

    bool disabled;

    int disabledFor;
    int collidingFor;

    internal void FixedUpdate() {

      if (!disabled) {
        if (body.IsTouchingLayers(layerMask)) {
          // Contact must last through consecutive frames, because any frame without contact resets
          // the count; with collisionFrames 3, the state switches on the third touching frame.
          if (++collidingFor >= collisionFrames) {
            changeState(true);
          }
        } else collidingFor = 0;
      }
      else {
        if (++disabledFor >= disabledFrames && 
            !triggers.IsTouchingLayers(layerMask))
          changeState(false);
      }
    }
    
    /// <summary>
    /// Both counters are cleared, so each state starts counting from zero.
    /// </summary>
    void changeState(bool disable) {
      disabled = disable;
      disabledFor = 0;
      collidingFor = 0;
      floaters.SetActive(!disable);
      triggers.gameObject.SetActive(disable);
    }
  }
}
