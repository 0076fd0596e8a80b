/*
 * Drives the Field scene through the player's commands (load, wait, key, call, click, drag, tap,
 * screen) and checks what the scene shows. The ground's position is checked against a table of
 * eleven places paired by index with place names, with the star sky expected only at index 6.
 * Other tests check the explosion's push on crates, the fire, flames, smoke, water and sprite
 * effects, the tap particle and the camera size for several screen shapes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class FieldTests : GameTest
    {
        /// <summary>
        /// Ground positions by place index: index k is where Enter sends the ground after k presses
        /// (mod 11) and where ChangeBG sends it for Names[k].
        /// </summary>
        static readonly Vector3[] Places =
        {
            new Vector3(-130, -5, -422), new Vector3(-292, -2, -460), new Vector3(-440, -5, -422), new Vector3(-85, -5, -210),
            new Vector3(-450, -20, -216), new Vector3(-120, -5, -1), new Vector3(-90, -5, -1), new Vector3(-459, -5, -70),
            new Vector3(-288, -5, -216), new Vector3(-30, -6, 1), new Vector3(-60, -6.5f, 1),
        };
        /// <summary>
        /// Same order as Places, so Names[6] pairs with Places[6], the one place that expects the
        /// star sky.
        /// </summary>
        static readonly string[] Names = { "森", "街", "城", "廃墟", "湖", "草原", "夜空", "花畑", "洞窟", "教室", "道" };

        /// <summary>
        /// Compared exactly with the table, so the ground's local position must land on a place
        /// with no drift.
        /// </summary>
        static Vector3 Ground => Find("9ground").transform.localPosition;
        static string Sky => RenderSettings.skybox.name;
        static T[] All<T>(string name) => Find(name).GetComponentsInChildren<T>();

        [Fact]
        public void TitleFieldLinkLoadsFieldThroughTheLoadingScreenOnce()
        {
            // The second click must not open a second loading screen; exactly one NowLoading clone
            // is expected.
            Run("load Title", "click Field", "click Field");
            Assert.Single(Host.Roots(), g => g.name == "NowLoading(Clone)");
            Run("wait 2");
            Assert.Equal("Field", Host.SceneName);
            Assert.NotNull(Find("Test"));
        }

        [Fact]
        public void EnterMovesTheGroundThroughElevenPlacesWrappingWithStarsOnlyAtSix()
        {
            Run("load Field", "wait 0.1");
            // Twelve presses cover every place and check the wrap: k=11 gives index 0 and k=12
            // gives index 1. Because % binds tighter than +, the file removed after each press is
            // named by that same index, e.g. field0.png for k=11.
            for (var k = 1; k <= 12; k++)
            {
                Run("key Return");
                File.Delete("field" + k % 11 + ".png");
                Assert.Equal(Places[k % 11], Ground);
                Assert.Equal(k % 11 == 6 ? "starskybox" : "skybox", Sky);
            }
        }

        [Fact]
        public void ChangeBGGoesToTheNamedPlaceAndAnUnknownNameToTheFirst()
        {
            Run("load Field", "wait 0.1");
            for (var k = 0; k < Names.Length; k++)
            {
                // Each name must move the ground to the place at its own index, with the star sky
                // only for index 6.
                Run("call Test ChangeBG " + Names[k]);
                Assert.Equal(Places[k], Ground);
                Assert.Equal(k == 6 ? "starskybox" : "skybox", Sky);
            }
            // A name that is not in the table must fall back to index 0 with the plain sky.
            Run("call Test ChangeBG 海");
            Assert.Equal((Places[0], "skybox"), (Ground, Sky));
            File.Delete("field1.png");
            Run("key Return");
            File.Delete("field1.png");
            Assert.Equal(Places[1], Ground); // the Enter cycle is its own
        }

        [Fact]
        public void ExplosionScalesItsParticlesAndPushesCratesInReachOnceEach()
        {
            var velocities = new List<Vector3[]>();
            // The scene is run twice, the second time with an extra BoxCollider on the first
            // crate. The velocities must then be equal, so a crate with two colliders is still
            // pushed only once.
            foreach (var extraCollider in new[] { false, true })
            {
                Run("load Field");
                var crates = All<Rigidbody>("Explosion");
                if (extraCollider) crates[0].gameObject.AddComponent<BoxCollider>();
                Run("wait 0.0167");
                Assert.All(crates, c => Assert.Equal(Vector3.zero, c.velocity)); // the push waits a frame
                Run("wait 0.1");
                velocities.Add(crates.Select(c => c.velocity).ToArray());
            }
            var v = velocities[0];
            // Crate 0 is pushed along +x and crate 1 along −x and +z. Crate 2 is out of reach and
            // stays at rest.
            Assert.True(v[0].x > 0 && v[1].x < 0 && v[1].z > 0, string.Join(" ", v));
            Assert.Equal(Vector3.zero, v[2]);
            Assert.Equal(v, velocities[1]);
            var blast = Find("Explosion/Blast").GetComponent<ParticleSystem>();
            // The blast must end up playing with start size 2, start speed 10 and start lifetime
            // 7.5.
            Assert.Equal((2f, 10f, 7.5f, true), (blast.startSize, blast.startSpeed, blast.startLifetime, blast.isPlaying));
        }

        [Fact]
        public void FlamesExtinguishStopsEmission()
        {
            Run("load Field", "wait 0.1", "call Flames Extinguish");
            Assert.All(All<ParticleSystem>("Flames"), p => Assert.False(p.enableEmission));
        }

        [Fact]
        public void FireLightFlickersUntilExtinguished()
        {
            // The light's intensity and local position must change within half a second and the
            // intensity stay within 0 to 2. After Extinguish the light is off and both stay
            // frozen.
            Run("load Field", "wait 0.1");
            var light = Find("Fire").GetComponent<Light>();
            (float, Vector3) State() => (light.intensity, light.transform.localPosition);
            var before = State();
            Run("wait 0.5");
            Assert.NotEqual(before, State());
            Assert.InRange(light.intensity, 0f, 2f);
            Run("call Fire Extinguish");
            var off = State();
            Run("wait 1");
            Assert.False(light.enabled);
            Assert.Equal(off, State());
        }

        [Fact]
        public void SmokePlaysOneOfItsTwoSounds()
        {
            Run("load Field", "wait 0.1");
            var audio = Find("Smoke").GetComponent<AudioSource>();
            Assert.True(audio.isPlaying);
            Assert.Contains(audio.clip.name, new[] { "extinguish1", "extinguish2" });
        }

        [Fact]
        public void WaterOffsetMovesAndStaysWithinZeroToOne()
        {
            // The waits add up, so the samples are taken at 0.5, 10.5 and 70.5 seconds. Each of
            // the four offset components must stay within 0 to 1 and all three samples must
            // differ.
            Run("load Field");
            var water = Find("Water").GetComponent<Renderer>().sharedMaterial;
            var offsets = new List<Vector4>();
            foreach (var seconds in new[] { "0.5", "10", "60" })
            {
                Run("wait " + seconds);
                var o = water.GetVector("_WaveOffset");
                Assert.All(new[] { o.x, o.y, o.z, o.w }, c => Assert.InRange(c, 0f, 1f));
                offsets.Add(o);
            }
            Assert.Equal(3, offsets.Distinct().Count());
        }

        [Fact]
        public void DragFadesTheSpriteAndANewPressRestoresIt()
        {
            // A drag of 0.5 must leave every colour channel at 0.5; a new click restores white.
            Run("load Field", "wait 0.1", "drag DragSprite 0.5");
            var sprite = Find("DragSprite").GetComponent<SpriteRenderer>();
            Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.5f), sprite.color);
            Run("click DragSprite");
            Assert.Equal(Color.white, sprite.color);
        }

        [Fact]
        public void TapEmitsOneParticleWhereItLands()
        {
            Run("load Field", "wait 0.1", "tap");
            var effect = Find("TapEffect").GetComponent<ParticleSystem>();
            Assert.Equal(1, effect.particleCount);
            // The one particle must sit 0.5 in front of the main camera along z.
            Assert.Equal(Camera.main.transform.position + new Vector3(0, 0, 0.5f), effect.transform.position);
        }

        [Theory]
        [InlineData(1024, 800, 0.72f)]
        [InlineData(1080, 800, 0.65f)]
        [InlineData(1240, 800, 0.6f)]
        public void CardCameraSizeFollowsTheScreenAspect(int width, int height, float size)
        {
            // The screen is set before the scene loads. Aspect 1024/800 = 1.28 expects size 0.72,
            // 1080/800 = 1.35 expects 0.65 and 1240/800 = 1.55 expects 0.6.
            Run($"screen {width} {height}", "load Field", "wait 0.1");
            Assert.Equal(size, Camera.main.orthographicSize);
        }
    }
}
