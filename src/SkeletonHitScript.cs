/*
 * Empty Animator state behaviour that adds no logic to its state.
 */
using UnityEngine;

    public class SkeletonHitScript : StateMachineBehaviour
    {

    }
