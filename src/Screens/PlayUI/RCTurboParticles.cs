/*
 * Turns emission on or off for a group of particle systems together, starting with all of them
 * off.
 */
using com.beltelor.LORVARELLib.Components.Interfaces;
using com.beltelor.LORVARELLib.Extensions;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Code.Screens.PlayUI {
  public class RCTurboParticles : MonoBehaviour, IMB_Awake {
    [SerializeField] ParticleSystem[] particles;

    ParticleSystem.EmissionModule[] emissions;

    public void Awake() {
      emissions = particles.map(p => p.emission);
      setEmission(false);
    }

    public void setEmission(bool enabled) {
      for (var i = 0; i < emissions.Length; i++) {
        // EmissionModule is a struct, so it is copied to a local first. Setting enabled on the
        // copy still reaches the particle system.
        var emission = emissions[i];
        emission.enabled = enabled;
      }
    }
  }
}
