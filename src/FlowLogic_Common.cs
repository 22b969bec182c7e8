/*
 * Adds no members and inherits all behavior from FlowBaseLogic.
 */
using UnityEngine;

public class FlowLogic_Common : FlowBaseLogic {

}
