/*
 * PlayUI.Init is the base of every play UI Init; it binds the pause panel to a pause state that
 * subclasses can set through _pauseState.
 */
using Assets.Code.Screens.Bindings;
using com.beltelor.LORVARELLib.Reactive;
using UnityEngine;

namespace Assets.Code.Screens.PlayUI {
  public enum PauseState { PLAYING, PAUSED }

  public abstract class PlayUI : MonoBehaviour {
    public class Init {
      /// The pause panel shows while PAUSED; its resume button sets PLAYING.
      protected readonly IRxRef<PauseState> _pauseState = RxRef.a(PauseState.PLAYING);

      public Init(PlayUI backing, PausePanelBinding pausePanel) {
        _pauseState.subscribe(state => pausePanel.gameObject.SetActive(state == PauseState.PAUSED));
        pausePanel.resume.onClick.subscribe(_ => _pauseState.value = PauseState.PLAYING);
      }
    }
  }
}
