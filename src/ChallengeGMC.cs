using UnityEngine;

/// <summary>
/// The challenge mode's controller, on the game manager. TapController enables it for the challenge
/// screen and disables it everywhere else.
/// </summary>
public class ChallengeGMC : MonoBehaviour
{
}
