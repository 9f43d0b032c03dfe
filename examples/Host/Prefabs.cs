/*
 * Creates prefabs for enemies, player crafts, bullets, particle effects, money popups and the
 * indicator, and hands each one to TrashMan. Ship builds the shared craft shape and is specialised
 * by Enemy and Craft, while Bullet builds projectiles. Each object is fully configured before
 * AddPrefab is called.
 */
using UnityEngine;

namespace Host
{
    // The prefabs that the scripts spawn by name, handed to TrashMan.
    public static partial class Scenes
    {
        public static void Prefabs()
        {
            // The arguments are hp, speed, fire rate and gun count: hp rises from 10 to 120 while
            // speed falls from 1.2 to 0.5.
            Enemy<EnemyA>("EnemyA", 10, 1.2f, 1.5f, 1);
            Enemy<EnemyB>("EnemyB", 20, 1f, 1.5f, 1);
            Enemy<EnemyC>("EnemyC", 40, 0.9f, 1.5f, 2);
            Enemy<EnemyD>("EnemyD", 60, 0.7f, 3f, 1);
            Enemy<EnemyE>("EnemyE", 120, 0.5f, 4f, 2);
            // Player crafts take five-entry hp and damage tables. The defender gets no guns from
            // Ship, and afterwards a Gun child under a Turret child is assigned to its guns.
            Craft<Fighter>("Fighter", 1, new[] { 10f, 15, 20, 25, 30 }, new[] { 5f, 7, 9, 12, 15 });
            Craft<Bomber>("Bomber", 2, new[] { 20f, 28, 36, 45, 55 }, new[] { 10f, 14, 18, 23, 30 });
            Defender defender = Craft<Defender>("Defender", 0, new[] { 40f, 55, 70, 85, 100 }, new[] { 8f, 11, 14, 18, 22 });
            defender.gun = Obj("Turret", defender.gameObject).transform;
            defender.guns = new[] { Obj("Gun", defender.gun.gameObject, 0.3f).transform };
            // Only the EnemyD bullet has attackEarth set, and it gets damage 6; each "_Earth"
            // variant differs from its plain counterpart only by a shorter lifetime, 0.7 instead
            // of 2.
            Bullet("Enemy_Bullet", "EnemyBullet", 4, 2, false);
            Bullet("Enemy_Bullet_Earth", "EnemyBullet", 4, 0.7f, false);
            Bullet("EnemyB_Bullet", "EnemyBullet", 4, 2, false);
            Bullet("EnemyB_Bullet_Earth", "EnemyBullet", 4, 0.7f, false);
            Bullet("EnemyC_Bullet", "EnemyBullet", 4, 2, false);
            Bullet("EnemyD_Bullet", "EnemyBullet", 2.5f, 1.2f, true).damage = 6;
            Bullet("Figher_Bullet", "PlayerBullet", 6, 1.5f, false);
            Bullet("Bomber_Bullet", "PlayerBullet", 4, 1.5f, false);
            Bullet("Defender_Bullet", "PlayerBullet", 6, 1.5f, false);
            // The list includes Bubble_Red and Bubble_Blue, which Bullet names as end particles.
            foreach (string name in new[] { "SmallExplosion", "MediumExplosion", "BigExplosion", "Bubble_Blue", "Bubble_Red" })
            {
                GameObject particle = Prefab(name);
                particle.AddComponent<ParticleSystem>();
                TrashMan.AddPrefab(particle);
            }
            // Makes five money popups, GainMoney_A to GainMoney_E, each with a sprite of its own
            // name and a MoneyFade.
            foreach (string letter in new[] { "A", "B", "C", "D", "E" })
            {
                GameObject money = Prefab("GainMoney_" + letter);
                money.AddComponent<SpriteRenderer>().sprite = new Sprite(money.name);
                money.AddComponent<MoneyFade>();
                TrashMan.AddPrefab(money);
            }
            GameObject indicator = Prefab("Indicator");
            indicator.AddComponent<SpriteRenderer>().sprite = new Sprite("Indicator", 0.4f, 0.4f);
            TrashMan.AddPrefab(indicator);
        }

        // A craft: body collider tagged tag, a trigger child that finds opponents, guns and a trail.
        static T Ship<T>(string name, string tag, float radius, float triggerRadius, int guns) where T : SpaceCraft
        {
            GameObject go = Prefab(name);
            go.tag = tag;
            // The sprite is sized twice the collider radius. The trigger child takes the tag plus
            // "Trigger", giving "EnemyTrigger" or "PlayerTrigger", and has a wider radius than the
            // body.
            go.AddComponent<SpriteRenderer>().sprite = new Sprite(name, radius * 2, radius * 2);
            go.AddComponent<CircleCollider2D>().radius = radius;
            go.AddComponent<TrailRenderer>();
            go.AddComponent<Thrust>();
            T craft = go.AddComponent<T>();
            GameObject trigger = Obj("Trigger", go);
            trigger.tag = tag + "Trigger";
            trigger.AddComponent<CircleCollider2D>().radius = triggerRadius;
            trigger.AddComponent<CraftTrigger>();
            // Guns sit at x radius and are centred on y 0 at spacing radius: two guns at radius
            // 0.3 get y -0.15 and 0.15, a single gun sits at 0, and zero guns give an empty array.
            Transform[] gunList = new Transform[guns];
            for (int i = 0; i < guns; i++)
            {
                gunList[i] = Obj("Gun" + (i + 1), go, radius, (i - (guns - 1) / 2f) * radius).transform;
            }
            // guns is set by reflection, so T must have a public field named guns; otherwise
            // GetField returns null and SetValue throws.
            typeof(T).GetField("guns").SetValue(craft, gunList);
            TrashMan.AddPrefab(go);
            return craft;
        }

        static void Enemy<T>(string name, float hp, float speed, float fireRate, int guns) where T : BasicEnemy
        {
            T enemy = Ship<T>(name, "Enemy", 0.3f, 1.2f, guns);
            // All enemies go on layer 8 and get a turn limit of 20, while player crafts get 50.
            enemy.gameObject.layer = 8;
            enemy.hp = hp;
            enemy.MaxVelocity = speed;
            enemy.fireRate = fireRate;
            enemy.maxAngleChange = 20;
        }

        static T Craft<T>(string name, int guns, float[] hp, float[] damage) where T : EarthCraft
        {
            T craft = Ship<T>(name, "Player", 0.2f, 1.2f, guns);
            craft.hpList = hp;
            craft.damageList = damage;
            craft.MaxVelocity = 2;
            craft.maxAngleChange = 50;
            craft.fireRate = 0.6f;
            return craft;
        }

        static Bullet Bullet(string name, string tag, float speed, float lifeTime, bool attackEarth)
        {
            GameObject go = Prefab(name);
            go.tag = tag;
            go.AddComponent<SpriteRenderer>().sprite = new Sprite(name, 0.1f, 0.1f);
            go.AddComponent<CircleCollider2D>().radius = 0.1f;
            Bullet bullet = go.AddComponent<Bullet>();
            bullet.speed = speed;
            bullet.lifeTime = lifeTime;
            bullet.attackEarth = attackEarth;
            bullet.particlePositions = new Transform[0];
            // The end particle follows the tag: "EnemyBullet" gets Bubble_Red and any other tag
            // gets Bubble_Blue. particlePositions starts as an empty array.
            bullet.endParticleName = tag == "EnemyBullet" ? "Bubble_Red" : "Bubble_Blue";
            TrashMan.AddPrefab(go);
            return bullet;
        }
    }
}
