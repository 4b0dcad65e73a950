/*
 * Plays the GamePlay scene through the host's command lines and checks each result in the status
 * line or in component state. Positions in these checks follow from the layout that Host.Load
 * builds: floor bricks 0.6 wide, the wall at x 0–0.6, probes 0.45 from the hero. Each test starts
 * from a fresh load, and several set timeScale back to 1 because an ended level leaves it at 0.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelTests : Scene {

	[Fact]
	public void HeroRunsWithTheStickAndStopsAtBricks() {
		Host.Load("GamePlay");
		Transform hero = Find("Hero").transform;
		// The hero starts at 1.50, so the stick pushed right moves it 0.20 in six frames.
		Assert.Contains("hero (1.70, 0.90)", Run("drag 1 0", "wait 0.1"));
		Assert.True(hero.localScale.x > 0);
		Assert.True(Get<Animator>("Hero").GetBool("running"));
		// Left until probe 0 finds the wall, whose right side is at 0.6.
		Run("drag -1 0", "wait 1");
		Assert.True(hero.localScale.x < 0);
		// Probe 0 is 0.45 left of the hero, so it meets the wall's right side at 0.6 when the hero
		// reaches x = 1.05.
		Assert.InRange(hero.position.x, 1.0f, 1.05f);
		float x = hero.position.x;
		Run("drag 1 0", "release", "wait 0.5");
		Assert.Equal(x, hero.position.x);
		// A diagonal push leaves x unchanged as well.
		Run("drag 0.71 0.71", "wait 0.5");
		Assert.Equal(x, hero.position.x);
	}

	[Fact]
	public void HeroClimbsLaddersAndHangsOnBars() {
		Host.Load("GamePlay");
		var body = Get<Rigidbody2D>("Hero");
		var edge = Get<EdgeCollider2D>("Ladder");
		// Places the hero at x 3.3, the centre of the ladder's span of 3.0–3.6.
		Find("Hero").transform.position = new Vector3(3.3f, 0.9f, 0);
		// Up the ladder until probe 6 reaches the sky above it at 1.8.
		Run("stay Hero Ladder", "drag 0 1", "wait 1", "release");
		Assert.Equal(0, body.gravityScale);
		Assert.False(edge.enabled);
		// Probe 6 is 0.45 above the hero, so the climb ends near y = 1.8 − 0.45 = 1.35.
		Assert.InRange(Find("Hero").transform.position.y, 1.35f, 1.4f);
		Run("exit Hero Ladder");
		Assert.Equal(1, body.gravityScale);
		Assert.True(edge.enabled);
		Run("stay Hero Bar");
		Assert.Equal(RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation, body.constraints);
		Assert.True(Get<Animator>("Hero").GetBool("leo"));
		Run("exit Hero Bar");
		Assert.Equal(RigidbodyConstraints2D.FreezeRotation, body.constraints);
		Assert.False(Get<Animator>("Hero").GetBool("leo"));
	}

	[Fact]
	public void CoinsWinTheLevelAtItsCount() {
		int gold = 0;
		// Each pair gives a level and the coin count that wins it. The gold total carries over
		// because it is saved between levels.
		foreach (var (level, count) in new[] { (10, 4), (20, 5), (30, 7), (40, 8), (41, 10) }) {
			PlayerPrefs.SetInt(FileMangager.KEY_CURRENT_LEVEL, level);
			Host.Load("GamePlay");
			for (int i = 1; i < count; i++)
				Assert.Contains("timeScale 1 | panels []", Run("enter Hero Coin" + i));
			gold += count;
			// The last coin opens Win, stops time and removes that coin, while the hero stays at
			// its start.
			Assert.Contains("timeScale 0 | panels [Panel Win] | hero (1.50, 0.90) | gold " + gold, Run("enter Hero Coin" + count));
			Assert.Null(Find("Coin" + count));
			// The next level is open, and the gold was saved.
			Assert.Contains("timeScale 1 | panels [] | hero (1.50, 0.90) | gold " + gold + " | level Lv " + (level + 1), Run("UiInGame onClickNext"));
		}
	}

	[Fact]
	public void EnemiesAndAClosingBrickEndTheLevel() {
		// Both a trigger entry and a collision with the enemy end the level.
		foreach (string contact in new[] { "enter", "hit" }) {
			Time.timeScale = 1;
			Host.Load("GamePlay");
			Assert.Contains("timeScale 0 | panels [Panel GameOver]", Run(contact + " Hero Enemy"));
			Assert.False(Get<AstarAI>("Enemy").enabled);
		}
		Time.timeScale = 1;
		Host.Load("GamePlay");
		// Probes 5 and 7 both on Brick3: dig it, and on its first frame a brick closes on the hero.
		Find("Hero").transform.position = new Vector3(1.85f, 0.9f, 0);
		Run("wait 0.02", "Hero OnclickB", "wait 0.02");
		Assert.Contains("timeScale 0 | panels [Panel GameOver]", Run("stay Hero Brick2"));
		Time.timeScale = 1;
		// Once timeScale is restored, the same contact does not end the level again.
		Assert.Contains("timeScale 1", Run("stay Hero Brick2"));
	}

	[Fact]
	public void DiggingOpensTheSideBrickThatIsClear() {
		Host.Load("GamePlay");
		// From x 1.5, probe 2 lies in Brick1 (0.6–1.2) and probe 5 lies in Brick3 (1.8–2.4).
		Assert.Contains("holes [Brick1]", Run("Hero OnclickA"));
		Assert.Contains("holes [Brick1 Brick3]", Run("Hero OnclickB"));
		Host.Load("GamePlay");
		// After one frame facing left, the A button opens Brick3 instead of Brick1.
		Assert.Contains("holes [Brick3]", Run("drag -1 0", "wait 0.02", "release", "Hero OnclickA"));
		Assert.Contains("holes [Brick1 Brick3]", Run("Hero OnclickB"));
		// Probe 0 on the wall: the left side is not clear.
		Host.Load("GamePlay");
		// At x 1.0, probe 0 is at x 0.55, inside the wall.
		Find("Hero").transform.position = new Vector3(1.0f, 0.9f, 0);
		Assert.Contains("holes []", Run("wait 0.02", "Hero OnclickA"));
	}

	[Fact]
	public void DugBrickRefillsAndHoldsAFallenEnemy() {
		Host.Load("GamePlay");
		GameObject brick = Find("Brick1"), other = Find("Brick2");
		Run("Hero OnclickA");
		Assert.True(brick.GetComponent<PolygonCollider2D>().isTrigger);
		Assert.False(brick.GetComponentInChildren<MeshRenderer>().enabled);
		Run("wait 0.02");
		Assert.Equal("gach", brick.tag);
		Run("wait 0.02", "enter Brick1 Enemy", "enter Brick2 Enemy");
		Assert.Equal("go", brick.tag);
		Assert.Equal(-0.3000315f, brick.GetComponent<EdgeCollider2D>().points[0].y);
		Run("wait 0.45");
		Assert.False(brick.GetComponent<BoxCollider2D>().enabled);
		Run("wait 0.1");
		Assert.True(brick.GetComponent<BoxCollider2D>().enabled);
		Assert.False(other.GetComponent<BoxCollider2D>().enabled);
		// The waits so far add up to 0.59 s, so at 4.99 s no animation has started. At 5.09 s the
		// closing animation is playing, and the hole stays until about 6.4 s.
		Run("wait 4.4");
		Assert.Null(brick.GetComponent<Animator>().playing);
		Run("wait 0.1");
		Assert.Equal("undemofalse", brick.GetComponent<Animator>().playing);
		Assert.Contains("holes [Brick1]", Run("wait 1.3"));
		Assert.Contains("holes []", Run("wait 0.1"));
		Assert.True(brick.GetComponentInChildren<MeshRenderer>().enabled);
		Assert.False(brick.GetComponent<PolygonCollider2D>().isTrigger);
		Assert.False(brick.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal(0, brick.GetComponent<EdgeCollider2D>().points[0].y);
		Assert.Equal(0, brick.transform.localPosition.x);
	}

	[Fact]
	public void CoinTouchingABrickIsGone() {
		Host.Load("GamePlay");
		// Host.Load builds ten coins.
		Assert.Equal(10, CoinManager.dem);
		Run("enter Brick0 Coin1");
		Assert.Equal(9, CoinManager.dem);
		Assert.Null(Find("Coin1"));
	}

	[Fact]
	public void EnemyFacesItsWayAndClimbs() {
		Host.Load("GamePlay");
		Transform enemy = Find("Enemy").transform;
		var ani = Get<Animator>("Enemy");
		enemy.Translate(new Vector3(-0.1f, 0, 0));
		Run("wait 0.02");
		// The sign of the x scale follows the enemy's direction of travel.
		Assert.Equal(-0.405431f, enemy.localScale.x);
		enemy.Translate(new Vector3(0.1f, 0, 0));
		Run("wait 0.02");
		Assert.Equal(0.405431f, enemy.localScale.x);
		Run("enter Enemy Ladder");
		Assert.True(ani.GetBool("treo"));
		Assert.False(ani.GetBool("leo"));
		Run("exit Enemy Ladder");
		Assert.False(ani.GetBool("treo"));
		Run("enter Enemy Bar");
		Assert.True(ani.GetBool("leo"));
		Run("exit Enemy Bar");
		Assert.False(ani.GetBool("leo"));
	}

	[Fact]
	public void LadderTopSetsItsEdge() {
		Host.Load("GamePlay");
		var edge = Get<EdgeCollider2D>("Ladder");
		Assert.Equal(0.3f, edge.offset.x);
		// The points are ±0.3 around the 0.3 offset, so the edge spans 0–0.6, matching the ladder
		// box.
		Assert.Equal(new[] { -0.3f, 0.3f }, edge.points.Select(p => p.x));
	}

	[Fact]
	public void ImportMarkerLogsAnErrorEachFrame() {
		TextWriter console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		Host.Load("Maps");
		Run("wait 0.05");
		Console.SetOut(console);
		// Load runs one frame and "wait 0.05" rounds to three more, so four errors are logged.
		Assert.Equal(4, Regex.Matches(log.ToString(), "Error: ImportBehaviour Map left in scene").Count);
	}
}
