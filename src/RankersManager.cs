/*
 * An empty singleton component with no members of its own.
 */
using UnityEngine;

public class RankersManager : SingletonBehaviour<RankersManager>
{
}
