/*
 * Adds nothing and behaves exactly like FlowLogic_StageSelect.
 */
using UnityEngine;

public class FlowLogic_StaffrollToStageSelect : FlowLogic_StageSelect {

}
