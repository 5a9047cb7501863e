/*
 * Empty singleton component for Google Play, built on MonoSingleton's instance handling.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;

public class GooglePlayHandler : MonoSingleton<GooglePlayHandler>
{

}
