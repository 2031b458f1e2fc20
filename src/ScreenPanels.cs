/*
 * Contract for showing the level-complete, pause and game-over panels.
 */
using UnityEngine;

public interface ScreenPanels
{
    void Activate_LevelCompletion();

    void Activate_PausePanel();

    void Activate_GameoverPanel();
}
