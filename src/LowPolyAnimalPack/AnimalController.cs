using UnityEngine;
using UnityEngine.AI;

namespace LowPolyAnimalPack
{
    // The base data for a "state" that an animal AI can be in.
    // It only holds the name of the state and the animationBool, the animation Bool that the Animator will be set to.
    [System.Serializable]
    public class AnimalState
    {
        public string stateName = "New State";
        public string animationBool = string.Empty;
    }

    // A state in which the AI stands still for a while.
    [System.Serializable]
    public class IdleState : AnimalState
    {
        /// <summary>
        /// Lower and upper bounds on how long the animal stays idle.
        /// </summary>
        public float minStateTime = 20f;
        public float maxStateTime = 40f;
        /// <summary>
        /// Weights are relative: 20 out of a combined 80 gives a 1 in 4 chance.
        /// </summary>
        [Tooltip("Chance of it choosing this state, in comparion to other state weights.")] public int stateWeight = 20;
    }

    // A state in which the AI wanders around.
    [System.Serializable]
    public class MovementState : AnimalState
    {
        /// <summary>
        /// Movement has only an upper time bound, with no minimum or weight.
        /// </summary>
        public float maxStateTime = 40f;
        public float moveSpeed = 3.0f;
        public float turnSpeed = 120.0f;
    }
}
