/*
 * Holds a list of enemies and adds no members to List.
 */
using System.Collections.Generic;
namespace IrisiumApp.Enemy
{
	public class EnemyCollection : List<Enemy>
	{
	}
}
