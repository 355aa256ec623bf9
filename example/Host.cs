/*
 * Drives the game from one-line text commands: Run turns each into engine frames with keys held,
 * contacts sent, a menu message or a scene load, and Status sums up the state afterwards. When a
 * scene loads, the sceneLoaded handler builds it through Scenes.Build and sets built. Run then
 * steps single frames until a frame ends without a new build.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
    static bool built;

    /// <summary>
    /// The static constructor runs before Host's first use, so the handler is in place before the
    /// first load command.
    /// </summary>
    static Host()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Scenes.Build(scene.name);
            built = true;
        };
    }

    public static void Run(string command)
    {
        // A blank command leaves words empty, so words[0] throws and Program prints the message.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = string.Join(' ', words.Skip(1));
        switch (words[0])
        {
            case "wait":
                Frames(int.Parse(words[1]));
                break;
            case "touch":
            case "leave":
                // "touch Coin" calls Contact(true, "Coin", "Player"); a third word replaces Player
                // as the other object.
                Contact(words[0] == "touch", words[1], words.Length > 2 ? words[2] : "Player");
                Frames(1);
                break;
            case "click":
                GameObject.Find("Menu").SendMessage(rest);
                Frames(1);
                break;
            case "load":
                SceneManager.LoadScene(rest);
                Frames(1);
                break;
            default:
                // Key names with an optional trailing count: "Space 10" holds Space for 10 frames,
                // "A D" holds both for one frame, and "5" alone runs 5 frames with no keys.
                bool counted = int.TryParse(words[^1], out int count);
                KeyCode[] keys = words.Take(counted ? words.Length - 1 : words.Length).Select(word => Enum.Parse<KeyCode>(word)).ToArray();
                Frames(counted ? count : 1, keys);
                break;
        }
        // The build happens at the end of a frame, so one more frame wakes its new behaviours; the
        // loop repeats if that frame loaded yet another scene.
        while (built)
        {
            built = false;
            Frames(1);
        }
    }

    static void Frames(int count, params KeyCode[] keys)
    {
        foreach (KeyCode key in keys)
        {
            Input.SetKey(key, true);
        }
        for (int i = 0; i < count; i++)
        {
            Engine.RunFrame();
        }
        foreach (KeyCode key in keys)
        {
            Input.SetKey(key, false);
        }
    }

    static void Contact(bool enter, string name, string otherName)
    {
        GameObject obj = GameObject.Find(name);
        GameObject other = GameObject.Find(otherName);
        Collider2D collider = obj.GetComponent<Collider2D>();
        Collider2D otherCollider = other.GetComponent<Collider2D>();
        // A contact is a trigger if either collider is one, and each side gets the other's
        // collider; leaving between two solid colliders sends nothing.
        if (collider.isTrigger || otherCollider.isTrigger)
        {
            string message = enter ? "OnTriggerEnter2D" : "OnTriggerExit2D";
            obj.SendMessage(message, otherCollider);
            other.SendMessage(message, collider);
        }
        else if (enter)
        {
            obj.SendMessage("OnCollisionEnter2D", new Collision2D(other));
            other.SendMessage("OnCollisionEnter2D", new Collision2D(obj));
        }
    }

    public static string Status()
    {
        string status = "scene " + SceneManager.GetActiveScene().name;
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player)
        {
            status += $" | position {(Vector2)player.transform.position} velocity {player.GetComponent<Rigidbody2D>().velocity} | health {player.GetComponent<PlayerHealth>().health}";
        }
        if (GameManager.instance)
        {
            status += $" | lives {GameManager.instance.lives} score {GameManager.instance.score}";
        }
        return status + $" | time scale {Time.timeScale}";
    }
}
