/*
 * Exercises the waypoints scene: walkers that move between Node-tagged waypoints, an exit walker
 * gated by Train4, the demo camera, and two small test scripts. Each test reloads the scene with
 * Game.Fresh. It then advances frames, polls a condition, or feeds clicks, keys and axes, and
 * checks positions, nodes, speeds and animator values.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WalkerTests
{
	[Fact]
	public void AWalkerStartsAtANodeWithin5AndWalksOnToOneOfItsPossibleNodes()
	{
		Game.Fresh("waypoints");
		AI walker = Game.Get<AI>("walker");
		GameObject start = walker.curNode;
		Assert.Equal("Node", start.tag);
		Assert.True(Vector3.Distance(start.transform.position, walker.transform.position) < 5);
		// Until returns false if the walker keeps its starting node past the 500 limit.
		Assert.True(Game.Until(() => walker.curNode != start, 500));
		Assert.Contains(walker.curNode, start.GetComponent<Waypoint>().possibleNodes);
	}

	[Fact]
	public void DontBackTrackRefusesThePreviousNode()
	{
		Game.Fresh("waypoints");
		AI walker = Game.Get<AI>("walker");
		List<GameObject> visited = new List<GameObject> { walker.curNode };
		// Records each new node the walker reaches, stopping once six are listed.
		Assert.True(Game.Until(() => {
			if (walker.curNode != visited.Last()) visited.Add(walker.curNode);
			return visited.Count == 6;
		}, 5000));
		// Compares entries two apart, since a sequence A, B, A would mean the walker turned back.
		for (int i = 2; i < visited.Count; i++) Assert.NotSame(visited[i - 2], visited[i]);
	}

	[Fact]
	public void AWalkerPausesFiveSecondsAtAnActionNode()
	{
		Game.Fresh("waypoints");
		AI walker = Game.Get<AI>("walker");
		Animator animator = Game.Get<Animator>("walker");
		Assert.True(Game.Until(() => walker.speed == 0, 3000));
		Game.Run("frames 1");
		Assert.Equal(0, animator.GetInteger("switch"));
		// After 241 frames the speed is still 0, and by 261 the switch reads 1, which bounds when
		// the pause ends.
		Game.Run("frames 240");
		Assert.Equal(0, walker.speed);
		Game.Run("frames 20");
		Assert.Equal(1, animator.GetInteger("switch"));
	}

	[Fact]
	public void AnActivatedWalkerComesBackAtItsStartPositionAndNode()
	{
		Game.Fresh("waypoints");
		AI walker = Game.Get<AI>("walker");
		GameObject start = walker.curNode;
		Game.Run("frames 200", "send walker DeActivate");
		Assert.False(walker.gameObject.activeSelf);
		Game.Run("send walker Activate");
		Assert.True(walker.gameObject.activeSelf);
		// Even after 200 frames of walking, reactivation restores position (0, 0, 0.5) and the
		// original node.
		Assert.Equal(new Vector3(0, 0, 0.5f), walker.transform.position);
		Assert.Same(start, walker.curNode);
	}

	[Fact]
	public void AWalkerAtItsExitWaitsForTrain4ThenMovesOnAtSpeed2()
	{
		Game.Fresh("waypoints");
		AI walker = Game.Get<AI>("exit_walker");
		Game.Run("frames 50");
		Assert.Equal(new Vector3(20, 0, 2), walker.transform.position);
		// Moving Train4 to (21, 0, 4) releases the walker at speed 2, heading toward lower z.
		Game.Run("move Train4 21 0 4", "frames 10");
		Assert.Equal(2, walker.speed);
		Assert.True(walker.transform.position.z < 2);
	}

	[Fact]
	public void TheDemoCameraCountsNodesAndWalkersSpawnsOneOnAGroundClickAndLoadsTheNextScene()
	{
		Game.Fresh("waypoints");
		CameraGUI demo = Game.Get<CameraGUI>("MainCamera");
		// x counts 5 nodes and y counts 2 walkers. A ground click at (2, 3) spawns a clone there
		// and raises y to 3, and a click at (10, 10) loads a scene with menu_manager.
		Assert.Equal((5, 2), (demo.x, demo.y));
		Game.Run("click 2 3");
		Game.Near(new Vector3(2, 0, 3), Game.Find("AI(Clone)").transform.position);
		Assert.Equal(3, demo.y);
		Game.Run("click 10 10");
		Assert.NotNull(Object.FindObjectOfType<menu_manager>());
	}

	[Fact]
	public void TestAnimSetsTheSwitchEveryFrame()
	{
		Game.Fresh("waypoints");
		TestAnim test = Game.Get<TestAnim>("TestAnim");
		// Value starts at 1, and a new value reaches the animator after one frame.
		Assert.Equal(1, test.animator.GetInteger("switch"));
		test.value = 4;
		Game.Run("frames 1");
		Assert.Equal(4, test.animator.GetInteger("switch"));
	}

	[Fact]
	public void MoveTestTurnsAndMovesWithTheAxesJumpsOnSpaceAndFallsBack()
	{
		Game.Fresh("waypoints");
		Transform mover = Game.Find("movetest").transform;
		Game.Run("axis 1 1 10");
		// Ten frames of full axes give a yaw of about 18 degrees and move past x 10 and z 10.5.
		// Space lifts the object, and 200 frames later it is back at y 0.
		Assert.Equal(18, mover.eulerAngles.y, 1);
		Assert.True(mover.position.z > 10.5f && mover.position.x > 10);
		Game.Run("key Space 2");
		Assert.True(mover.position.y > 0);
		Game.Run("frames 200");
		Assert.Equal(0, mover.position.y);
	}
}
