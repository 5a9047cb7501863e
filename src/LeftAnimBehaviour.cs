/*
 * Empty animator state behaviour that overrides no callbacks and adds no logic.
 */
using UnityEngine;

public class LeftAnimBehaviour : StateMachineBehaviour
{
    
}
