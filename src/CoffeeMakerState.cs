/*
 * Lists two coffee maker states: empty, or holding a coffee jug.
 */
using UnityEngine;

public enum CoffeeMakerState { Empty, WithCoffeeJug }
