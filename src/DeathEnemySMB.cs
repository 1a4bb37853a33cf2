/*
 * An empty Animator state behaviour that overrides no callbacks.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DeathEnemySMB : StateMachineBehaviour
{
}
