/*
 * Does the engine's part for one scene: builds TutorialScene's main camera, knight prefab and
 * ground, then runs one frame of 1/60 s per line of standard input, with the keys that the line
 * names (left, right, jump, roll, attack, e, or none), and prints the knight after each frame.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

World.Reset();
SceneManager.LoadScene("TutorialScene");
Host.TutorialScene();
string line;
for (int frame = 1; !Application.quitRequested && (line = Console.ReadLine()) != null; frame++)
{
    foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
    {
        switch (word)
        {
            case "left": Input.SetHorizontal(-1); break;
            case "right": Input.SetHorizontal(1); break;
            case "jump": Input.Press("space"); break;
            case "roll": Input.Press("left shift"); break;
            case "attack": Input.Press("mouse 0"); break;
            case "e": Input.Press("e"); break;
        }
    }
    World.Step();
    GameObject knight = GameObject.Find("HeroKnight(Clone)");
    if (knight == null)
    {
        Console.WriteLine($"frame {frame} {SceneManager.GetActiveScene().name} no knight");
        continue;
    }
    Animator animator = knight.GetComponent<Animator>();
    Console.WriteLine($"frame {frame} {SceneManager.GetActiveScene().name} position {knight.transform.position} " +
        $"velocity {knight.GetComponent<Rigidbody2D>()?.velocity} flipX {knight.GetComponent<SpriteRenderer>().flipX} " +
        $"state {animator.state} Grounded {animator.GetBool("Grounded")} AnimState {animator.GetInteger("AnimState")}");
}
