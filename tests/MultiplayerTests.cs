/*
 * Covers the Photon lobby and match flow from the MPMenu scene: creating or joining a room,
 * filling lobby slots, kicking and the ready countdown. It also covers spawning fighters, steering
 * them through the master and damage from hits between fighters. Besides UI sends, the scripts
 * add, remove or ready other players with join, leave and ready commands. The hit command reports
 * a collision between two limbs at a given relative speed. Match builds a room with two ready
 * players and waits until MPMatch is loaded, so the match tests start from the same spawn.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MultiplayerTests
{
    const string Create = "send UIMPMenu/MainPanel/CreateButton Press", Ready = "send UIMPMenu/LobbyPanel/Ready Press";

    /// <summary>
    /// A slot's Reserved marker is active while the slot holds no player.
    /// </summary>
    static bool Reserved(Play play, int slot) { return play.Find("UIMPMenu/LobbyPanel/Slots/Slot" + slot + "/Reserved").activeSelf; }

    [Fact]
    public void RoomsFillTheSlotsAndAKickLeaves()
    {
        using (var play = new Play("MPMenu"))
        {
            // The menu connects to the master before any press.
            Assert.Equal(ClientState.ConnectedToMaster, PhotonNetwork.connectionStateDetailed);
            play.Do(Create, "wait 1.1");
            // Creating a room leaves the main panel, gives the room a name starting with Room, and
            // publishes Ready false and viewID 1 for the local player.
            Assert.StartsWith("Room", PhotonNetwork.roomName);
            Assert.False(play.Find("UIMPMenu/MainPanel").activeSelf);
            Assert.Equal(false, PhotonNetwork.player.CustomProperties["Ready"]);
            Assert.Equal(1, PhotonNetwork.player.CustomProperties["viewID"]);
            // The local player holds slot 0 and others fill the next slots in order. When an
            // earlier player leaves, the later one moves up, so slot 1 fills again and slot 2
            // empties.
            Assert.False(Reserved(play, 0));
            Assert.True(Reserved(play, 1));
            play.Do("join Bob", "join Carol");
            Assert.False(Reserved(play, 2));
            play.Do("leave Bob");
            Assert.False(Reserved(play, 1));
            Assert.True(Reserved(play, 2));

            // Kicking from slot 1 writes exactly one log line that is RpcKick or Test. This client
            // then ends out of the room with the main panel shown again.
            play.Do("send UIMPMenu/LobbyPanel/Slots/Slot1/Panel/Kick Press", "wait 1.1");
            Assert.Single(play.Log, l => l.Contains("RpcKick") || l == "Test");
            Assert.False(PhotonNetwork.inRoom);
            Assert.True(play.Find("UIMPMenu/MainPanel").activeSelf);
            Assert.False(play.Find("UIMPMenu/LobbyPanel").activeSelf);
        }
    }

    [Fact]
    public void EveryoneReadyStartsTheCountdownAndAnyChangeStopsIt()
    {
        using (var play = new Play("MPMenu"))
        {
            var text = play.Get<Text>("UIMPMenu/LobbyPanel/Ready/Text");
            // Pressing Ready turns the button and the local slot's image green while the label
            // still reads READY.
            play.Do("send UIMPMenu/MainPanel/JoinButton Press", "wait 1.1", "join Bob", Ready, "wait 0.1");
            Assert.Equal(new Color(0, 1, 0), play.Get<Image>("UIMPMenu/LobbyPanel/Ready").color);
            Assert.Equal(new Color(0, 1, 0), play.Get<Image>("UIMPMenu/LobbyPanel/Slots/Slot0/Panel/SlotImage").color);
            Assert.Equal("READY", text.text);

            // Once every player is ready the countdown starts and the label changes; turning Ready
            // off again stops it.
            play.Do("ready Bob", "wait 0.1");
            Assert.Equal("STARTING.", text.text);
            play.Do(Ready, "wait 0.5");
            Assert.Equal("READY", text.text);
            // A newly joined player who is not ready blocks the start, so three seconds pass with
            // no scene change.
            play.Do(Ready, "wait 0.5", "join Carol", "wait 3");
            Assert.Equal("READY", text.text);
            Assert.Equal("MPMenu", Engine.ActiveScene);

            // After the unready player leaves and everyone left is ready, the countdown runs.
            // Loading shows after about 1.2 s and MPMatch is loaded by about 2.7 s.
            play.Do("join Dave", "ready Dave", "leave Carol", "wait 0.7");
            Assert.Equal("STARTING...", text.text);
            play.Do("wait 0.5");
            Assert.Equal("Show", play.Get<Animator>("Loading").state);
            play.Do("wait 1.5");
            Assert.Equal("MPMatch", Engine.ActiveScene);
        }
    }

    static Play Match()
    {
        return new Play("MPMenu").Do(Create, "wait 1.1", "join Bob", Ready, "ready Bob", "wait 2.6");
    }

    static CharacterMPController[] Fighters() { return Object.FindObjectsOfType<CharacterMPController>(); }

    [Fact]
    public void TheMasterSpawnsAFighterPerPlayerAndStartsTheMatch()
    {
        using (var play = Match())
        {
            Assert.Equal("MPMatch", Engine.ActiveScene);
            var fighters = Fighters();
            Assert.Equal(2, fighters.Length);
            // Fighters spawn at x = -9 and -3 and are owned in playerList order. Control stays off
            // until the countdown ends, and the camera targets each fighter's head.
            Assert.Equal(new[] { -9f, -3f }, fighters.Select(f => f.transform.position.x));
            Assert.Equal(PhotonNetwork.playerList, fighters.Select(f => f.photonView.owner));
            Assert.All(fighters, f => Assert.False(f.allowControll));
            Assert.Equal(fighters.Select(f => f.transform.Find("Head")), play.Get<GameCamera>("CameraController").targets);
            // After 2.1 s the blur closes, control turns on, fighter 0's bodies are no longer
            // kinematic and the timer shows GO.
            play.Do("wait 2.1");
            Assert.False(play.Find("Blur_UI").activeSelf);
            Assert.All(fighters, f => Assert.True(f.allowControll));
            Assert.All(fighters[0].GetComponentsInChildren<Rigidbody2D>(), b => Assert.False(b.isKinematic));
            Assert.Equal("GO", play.Get<Text>("Timer").text);
        }
    }

    [Fact]
    public void OwnersSteerTheirFighterThroughTheMaster()
    {
        using (var play = Match())
        {
            // Only the local player's fighter takes the axis; the master moves its head upward and
            // leaves the other fighter still.
            play.Do("wait 2.1", "axis 0 1", "wait 0.1");
            var fighters = Fighters();
            Assert.Equal(new Vector2(0, 1), fighters[0].netMovementDirection);
            Assert.Equal(Vector2.zero, fighters[1].netMovementDirection);
            Assert.True(fighters[0].GetComponent<CharacterParts>().head.velocity.y > 0);
            Assert.Equal(0, fighters[1].GetComponent<CharacterParts>().head.velocity.y);
            Assert.Contains("Ping:0", GUI.Labels);

            // A pose from the network is eased rather than snapped. Entry 2 is the head, with its
            // z carrying the rotation. After one 0.02 s step the head has covered 4 of the 10
            // units, ending at target minus 6. By 0.5 s it sits at the target x with rotation 90.
            var parts = fighters[1].GetComponent<CharacterParts>();
            var data = parts.GetTransforms();
            data[2] = new Vector3(data[2].x + 10, data[2].y, 90);
            parts.SetTransforms(data);
            play.Do("wait 0.02");
            Assert.Equal(data[2].x - 6, parts.head.position.x, 2);
            play.Do("wait 0.5");
            Assert.Equal(data[2].x, parts.head.position.x, 2);
            Assert.Equal(90, parts.head.rotation, 1);
        }
    }

    [Fact]
    public void ALimbHitFromAnotherFighterDamagesOnceUntilTheFlashEnds()
    {
        using (var play = Match())
        {
            play.Do("wait 2.1");
            const string First = "MPPlayer(Clone)[0]/", Other = " MPPlayer(Clone)[1]/RightHand/RightHand_Lower ";
            var health = play.Get<CharacterParams>("MPPlayer(Clone)[0]");
            var spine = play.Find(First + "Spine_Upper");
            // A hit from the fighter's own limb does nothing, and neither does one from the other
            // fighter at 0.5. At 5 the spine costs 5 health, spawns one blood effect and tints the
            // sprite.
            play.Do("hit " + First + "Spine_Upper " + First + "LeftHand/LeftHand_Lower 5");
            Assert.Equal(100, health.health);
            play.Do("hit " + First + "Spine_Upper" + Other + "0.5");
            Assert.Equal(100, health.health);
            play.Do("hit " + First + "Spine_Upper" + Other + "5");
            Assert.Equal(95, health.health);
            Assert.Single(Engine.Components<Transform>(), t => t.name == "Blood(Clone)");
            Assert.NotEqual(Color.white, spine.GetComponent<SpriteRenderer>().color);
            // A second hit while the tint lasts is ignored. After 2.1 s the tint clears, and the
            // same hit on the lower left leg costs 2 and spawns one hit effect.
            play.Do("hit " + First + "Spine_Upper" + Other + "5");
            Assert.Equal(95, health.health);
            play.Do("wait 2.1");
            Assert.Equal(Color.white, spine.GetComponent<SpriteRenderer>().color);
            play.Do("hit " + First + "LeftLeg/LeftLeg_Lower" + Other + "5");
            Assert.Equal(93, health.health);
            Assert.Single(Engine.Components<Transform>(), t => t.name == "Hit(Clone)");
        }
    }
}
