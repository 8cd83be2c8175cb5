/*
 * Each step drives GameScene with Launch, Hit or Pass and then prints fields and labels back, so
 * the output shows how the game code answered each message.
 */
using System;
using UnityEngine;

// The start: one short round played on the scene that GameScene builds, printing what each step did.
var scene = new GameScene();
var gameManager = scene.gameManager;
Console.WriteLine($"Start: balls {scene.gamePlay.txtBallNumber.text}, level {gameManager.txtNumberLevel.text}, best {gameManager.txtBestSurvival.text}, stars {gameManager.txtNumberStar.text}");

var ball = scene.Launch();
Console.WriteLine($"Shot: ball at {ball.transform.position}, velocity {ball.rigid.velocity}, sprite {ball.avatar.sprite.name}, balls in air {scene.shooter.ballOnAir}");
while (scene.brick.gameObject.activeSelf)
{
    // By Hit's convention the normal points from the brick to the ball, so (0, -1) puts the ball
    // below the brick; the wall hit's (0, 1) puts it above the wall.
    GameScene.Hit(ball.gameObject, scene.brick.gameObject, new Vector2(0, -1));
    Console.WriteLine($"Hit brick: health {scene.brick.health}, label {scene.brick.txtHealth.text}, colour {scene.brick.spriteRenderer.color}, velocity {ball.rigid.velocity}, active {scene.brick.gameObject.activeSelf}");
    // Once the brick is gone the loop stops before the wall hit, so the last line the loop prints
    // is the brick's.
    if (!scene.brick.gameObject.activeSelf) break;
    GameScene.Hit(ball.gameObject, scene.wall, new Vector2(0, 1));
    Console.WriteLine($"Hit wall: velocity {ball.rigid.velocity}");
}
Console.WriteLine($"Bricks left on the map: {scene.map.brickNumber}");

GameScene.Pass(ball.gameObject, scene.star);
Console.WriteLine($"Star: stars {gameManager.txtNumberStar.text}, this round {gameManager.numberStarOneRound}, star shown {scene.star.activeSelf}");
GameScene.Pass(ball.gameObject, scene.bonus);
Console.WriteLine($"Bonus: balls {scene.gamePlay.txtBallNumber.text}, bonus shown {scene.bonus.activeSelf}");

ball.transform.position = new Vector3(2.5f, -4, 0);
GameScene.Hit(ball.gameObject, scene.floor, new Vector2(0, 1));
Console.WriteLine($"Landed: shooter start {scene.shooter.startPos}, ball at {ball.transform.position}, ball active {ball.gameObject.activeSelf}, balls in air {scene.shooter.ballOnAir}");

// The locked brick is the body and the floor the trigger, so FloorDestroy hears of the overlap
// before BrickLock.
scene.lockedBrick.transform.position = new Vector3(1, -4, 0);
GameScene.Pass(scene.lockedBrick.gameObject, scene.floor);
Console.WriteLine($"Brick on the floor: continue dialog shown {scene.continuePanel.activeSelf}, game over {gameManager.isGameOver}");
Console.WriteLine("Sounds played: " + string.Join(" ", scene.sound.audioSource.played.ConvertAll(clip => clip.name)));
