/*
 * Queues the title scene and runs frames until the game quits.
 */
using System;
using UnityEngine.SceneManagement;

SceneManager.LoadScene("init");
while (game.frame()) { }
Console.WriteLine("quit");
