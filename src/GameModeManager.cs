/*
 * A MonoSingleton-based component with no members of its own.
 */
using UnityEngine;

public class GameModeManager : MonoSingleton<GameModeManager> {

}
