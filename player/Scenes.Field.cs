// Stands in for the Unity scene files of the field viewer.
using UnityEngine;
using UnityStandardAssets.Effects;
using UnityStandardAssets.Water;

namespace Player
{
    public static partial class Scenes
    {
        static void Field()
        {
            MainCamera(typeof(CardCameraController));
            // The ground is placed at (-130, -5, -422) here, while the other scenes leave it where
            // Make puts it.
            Make("9ground").At(-130f, -5f, -422f);
            var test = Make("Test", typeof(Test)).GetComponent<Test>();
            test.skybox = Skybox("skybox");
            test.starskybox = Skybox("starskybox");
            Make("Fire", typeof(Light), typeof(FireLight));
            var explosion = Make("Explosion", typeof(ParticleSystemMultiplier), typeof(ExplosionPhysicsForce)).At(0, 0, 5);
            explosion.GetComponent<ParticleSystemMultiplier>().multiplier = 2;
            Make("Blast", explosion, typeof(ParticleSystem));
            // The three crates become children of the explosion, so these positions are local to
            // it: (2, 0, 0), (-12, 0, 5) and (25, 0, 0) from the explosion at (0, 0, 5).
            foreach (var (x, z) in new[] { (2f, 0f), (-12f, 5f), (25f, 0f) }) Make("Crate", explosion, typeof(Rigidbody), typeof(BoxCollider)).At(x, 0, z);
            var flames = Make("Flames", typeof(ExtinguishableParticleSystem)).At(0, 0, 2);
            Make("Flame", flames, typeof(ParticleSystem));
            Make("Embers", flames, typeof(ParticleSystem));
            Make("Smoke", typeof(AudioSource), typeof(SmokeParticles)).GetComponent<SmokeParticles>().extinguishSounds = new[] { Sound("extinguish1"), Sound("extinguish2") };
            var water = new Material { name = "water" };
            water.SetVector("WaveSpeed", new Vector4(9f, 4.5f, -8f, -3.5f));
            water.SetFloat("_WaveScale", 0.063f);
            // At returns the GameObject, so the chain can go on to fetch the Renderer and give it
            // the water material.
            Make("Water", typeof(Renderer), typeof(WaterBasic)).At(0, -1, 0).GetComponent<Renderer>().sharedMaterial = water;
            // The BoxCollider is what makes this sprite hittable by Physics.RaycastAll.
            Make("DragSprite", typeof(SpriteRenderer), typeof(BoxCollider), typeof(TestMouseDrag)).At(0.3f, 1f).GetComponent<SpriteRenderer>().sprite = Art("fairy");
            MouseTouch();
        }
    }
}
