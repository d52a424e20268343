/*
 * Checks ObjectBuffer's pooling and two components it serves, Fragment and MaterialFlash. Each
 * test works on a scene reset by TestScene, with objects built inactive and configured before they
 * are activated.
 */
using UnityEngine;
using Xunit;

public class PoolTests
{
    static GameObject Hand()
    {
        return ObjectBuffer.InstantiateObject(0, new Vector3(1, 2, 3), Quaternion.identity);
    }

    static void Pool(GameObject prefab)
    {
        TestScene.Reset();
        GameObject pool = LevelScene.Inactive("ObjectBuffer");
        // Each pool gets two copies of the prefab, and the buffer list is set before the object is
        // activated.
        pool.AddComponent<ObjectBuffer>().buffer = new[] { new Buffer { prefab = prefab, bufferSize = 2 } };
        pool.SetActive(true);
    }

    [Fact]
    public void PoolHandsOutInTurnThenExtras()
    {
        Pool(Host.Prefab("Shell"));
        GameObject first = Hand();
        GameObject second = Hand();
        Assert.NotSame(first, second);
        Assert.True(first.active && second.active);
        Assert.Equal(new Vector3(1, 2, 3), second.transform.position);
        // A third request beyond bufferSize 2 makes an extra object named CanDestroy.
        GameObject extra = Hand();
        Assert.Equal("CanDestroy", extra.name);
        Assert.True(extra.active);

        // Returning a pooled object only deactivates it for reuse, while the extra is destroyed,
        // so the next request hands back first.
        ObjectBuffer.DestroyBufferObject(first);
        ObjectBuffer.DestroyBufferObject(extra);
        Assert.False(first.active);
        Assert.Null(GameObject.Find("CanDestroy"));
        Assert.Same(first, Hand());
    }

    [Fact]
    public void FragmentReturnsToPoolAfterThreeSeconds()
    {
        GameObject prefab = Host.Prefab("Fragment");
        prefab.AddComponent<Fragment>();
        Pool(prefab);
        // Two seconds pass first so the three-second return counts from hand-out: the fragment is
        // still active at 2.9 seconds and back in the pool by 3.1.
        Host.Run(2);
        GameObject fragment = Hand();
        Host.Run(2.9f);
        Assert.True(fragment.active);
        Host.Run(0.2f);
        Assert.False(fragment.active);
    }

    [Fact]
    public void MaterialFlashSetsColours()
    {
        TestScene.Reset();
        GameObject tank = LevelScene.Inactive("Tank");
        MaterialFlash flash = tank.AddComponent<MaterialFlash>();
        Renderer[] renders = { tank.AddComponent<MeshRenderer>(), tank.AddComponent<SkinnedMeshRenderer>() };
        flash.myRender = new[] { (MeshRenderer)renders[0] };
        flash.skinRender = new[] { (SkinnedMeshRenderer)renders[1] };
        tank.SetActive(true);
        Color grey = new Color(0.6f, 0.6f, 0.6f, 1f);
        // ChangeColor(1) sets _Color1 to grey and _Color to red on both the mesh and the skinned
        // renderer.
        flash.ChangeColor(1);
        foreach (Renderer render in renders)
        {
            Assert.Equal(grey, render.material.GetColor("_Color1"));
            Assert.Equal(Color.red, render.material.GetColor("_Color"));
        }

        flash.Flash();
        Host.Step(0.05f);
        // A second Flash during a running flash does not extend it, so grey returns 0.11 seconds
        // after the first call, while a fresh flash is still white after 0.06 seconds.
        flash.Flash();
        Assert.Equal(Color.white, renders[0].material.GetColor("_Color1"));
        Host.Step(0.06f);
        Assert.Equal(grey, renders[0].material.GetColor("_Color1"));
        Assert.Equal(grey, renders[1].material.GetColor("_Color1"));
        flash.Flash();
        Host.Step(0.06f);
        Assert.Equal(Color.white, renders[0].material.GetColor("_Color1"));
        Host.Step(0.06f);
        Assert.Equal(grey, renders[0].material.GetColor("_Color1"));
    }
}
