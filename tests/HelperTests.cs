/*
 * Checks the JSON helpers against a resource and a string, the spawn pool wrapper's spawn, despawn
 * and reuse, and the two singleton bases across a scene load. Kept and SceneOnly are empty
 * subclasses that expose each base's behaviour on its own.
 */
using PathologicalGames;
using Rooster;
using UnityEngine;
using Xunit;

public class HelperTests : EngineTest
{
    public class Kept : Singleton<Kept>
    {
    }

    public class SceneOnly : SingletonGame<SceneOnly>
    {
    }

    [Fact]
    public void JsonUtilsReadsAResourceAndAStringAndExports()
    {
        // The "suit" text resource is expected to hold suit 2 with ids 26 and 27.
        SuitClass suit = JsonUtils.ParserDataFromTxtFile<SuitClass>("suit");
        TableClass table = JsonUtils.ParserDataFromJsonString<TableClass>("{\"tableId\":3,\"ids\":[5],\"fronts\":[true]}");

        Assert.Equal(2, suit.suit);
        Assert.Equal(new[] { 26, 27 }, suit.ids);
        // Exporting gives back the same field order and formatting as the parsed input.
        Assert.Equal("{\"tableId\":3,\"ids\":[5],\"fronts\":[true]}", JsonUtils.ExportDataString(table));
    }

    [Fact]
    public void PoolSpawnsByPrefabAndNameReusesADespawnAndIgnoresASecondOne()
    {
        GameObject bullet = new GameObject("bullet");
        bullet.AddComponent<UILabel>();
        Engine.Prefab(bullet);
        SpawnPool pool = new GameObject("pool").AddComponent<SpawnPool>();
        pool.poolName = PoolUtils.POOL_KEY;
        pool.prefabs.Add(bullet.transform);

        UILabel first = PoolUtils.Spawn<UILabel>(bullet.transform, new Vector3(1, 2, 0), Quaternion.identity);
        Assert.Equal(2f, first.transform.position.y);
        PoolUtils.Despawn(first.transform);
        // The second despawn of an already despawned transform must have no effect.
        PoolUtils.Despawn(first.transform);
        Assert.False(first.gameObject.activeSelf);
        // Spawning by name reuses the despawned instance first. A second spawn must create a new
        // one because none is left free.
        Transform again = PoolUtils.Spawn("bullet", Vector3.zero, Quaternion.identity);
        Transform other = PoolUtils.Spawn("bullet", Vector3.zero, Quaternion.identity);

        Assert.Same(first.transform, again);
        Assert.NotSame(again, other);
        Assert.True(again.gameObject.activeSelf);
    }

    [Fact]
    public void SingletonOutlivesASceneLoadSingletonGameDoesNotAndADuplicateIsDestroyed()
    {
        GameObject older = new GameObject("older");
        Kept kept = Kept.Instance;
        SceneOnly sceneOnly = SceneOnly.Instance;
        // A copy found before the established instance is still the one destroyed.
        Assert.True(older.AddComponent<Kept>() == null);
        // The established instance survives its duplicate.
        Assert.True(kept != null);

        Application.LoadLevel("menu");
        Assert.Same(kept, Kept.Instance);
        // sceneOnly still holds a reference, but Unity's overloaded == reports the destroyed
        // object as null. Instance then returns a new object.
        Assert.True(sceneOnly == null);
        Assert.NotSame(sceneOnly, SceneOnly.Instance);

        Kept duplicate = new GameObject("duplicate").AddComponent<Kept>();
        Assert.True(duplicate == null);
        Assert.True(kept != null);
    }
}
