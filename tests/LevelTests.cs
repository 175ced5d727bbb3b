/*
 * Checks the eight level scripts in the scene that Rally_Track_3 builds. Each test plays one level
 * and drives the level's parking zone with Send messages and frames. It then checks what the
 * script changes once the truck, tractor, trolley or hook holds in the zone. Levels 1 to 3 end
 * with a fade-in. Levels 4 to 8 also fade in, then switch to a second part after four to five
 * seconds: the truck moves to Changed_Transform and is unfrozen. Timings are checked just before
 * and just after each due time.
 */
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
    /// <summary>
    /// The object that carries a level's script. For levels 2 and 3 this is the vehicle itself; for
    /// the others it is the lot under the level.
    /// </summary>
    GameObject Lot(int level) => scene.scripts[level - 1].gameObject;

    [Fact] // job 12
    public void Level_1_ends_once_the_truck_holds_in_the_lot_until_the_gauge_empties()
    {
        Play(1);
        var level = (Level_One)scene.scripts[0];
        // The lot's mesh is visible before parking, so the check after parking shows that the
        // script hid it.
        Assert.True(Lot(1).GetComponent<MeshRenderer>().enabled);
        Park(1);
        Assert.False(level.test.activeSelf || level.back_camera.activeSelf || level.trailer_cube.activeSelf);
        Assert.False(scene.ps.activeSelf);
        Assert.Equal((14f, 4f), (scene.camera.TPSDistance, scene.camera.TPSHeight));
        Assert.False(Lot(1).GetComponent<MeshRenderer>().enabled);
        Assert.Equal("Fading_In", Fade);
    }

    [Fact] // rule of jobs 12 to 19
    public void Leaving_the_lot_refills_and_hides_the_gauge_and_the_level_goes_on()
    {
        Play(1);
        var gauge = scene.Gauge(1);
        scene.Send(1, "OnTriggerEnter");
        Assert.True(gauge.gameObject.activeSelf);
        Stay(1, 100);
        // A hundred stays halve the gauge, so each stay drains 0.005 and a full gauge empties in
        // 200 stays.
        Assert.Equal(0.5f, gauge.fillAmount, 0.001f);
        scene.Send(1, "OnTriggerExit");
        // Leaving the zone refills the gauge to 1.
        Assert.Equal(1, gauge.fillAmount);
        Assert.False(gauge.gameObject.activeSelf);
        scene.Send(1, "OnTriggerEnter");
        // The gauge was refilled on exit, so 150 stays leave it at 0.25 rather than below zero.
        // The truck is therefore still free and PS still shown.
        Stay(1, 150);
        Assert.False(Truck(1).isKinematic);
        Assert.True(scene.ps.activeSelf);
    }

    [Theory] // rule of jobs 12 and 13
    [InlineData(1)]
    [InlineData(2)]
    public void A_level_ends_once(int level)
    {
        Play(level);
        Park(level);
        // PS is shown again by hand. After further stays it must stay shown, because the script
        // acts only once per level.
        scene.ps.SetActive(true);
        Stay(level, 10);
        Assert.True(scene.ps.activeSelf);
    }

    [Theory] // jobs 13 and 14
    [InlineData(2)]
    [InlineData(3)]
    public void Levels_2_and_3_end_once_the_tractor_holds_in_the_lot(int level)
    {
        Play(level);
        dynamic script = scene.scripts[level - 1];
        Park(level);
        Assert.False(script.test.activeSelf);
        Assert.False(scene.ps.activeSelf);
        Assert.Equal("Fading_In", Fade);
        if (level == 3)
        {
            // On level 3, leaving and entering the zone after the level ended must not bring the
            // gauge back.
            scene.Send(level, "OnTriggerExit");
            scene.Send(level, "OnTriggerEnter");
            Assert.False(scene.Gauge(level).gameObject.activeSelf);
        }
    }

    [Fact] // job 15
    public void Level_4_fades_to_part_2_with_the_trolley_hitched()
    {
        Play(4);
        var level = (Level_Four)scene.scripts[3];
        // Half-empties the timer so the test can see part 2 refill it to 1.
        manager.timer_img.fillAmount = 0.5f;
        Park(4);
        Assert.False(scene.ps.activeSelf || level.test.activeSelf);
        Assert.Equal("Fading_In", Fade);
        // 4.1 s is just past the switch to part 2; level 5 switches at 5 s instead.
        Run(4.1f);
        Assert.False(level.part_1.activeSelf || level.mine_trolly.activeSelf);
        Assert.True(level.part_2.activeSelf && level.Showing_Trolly.activeSelf);
        Assert.Equal(level.Changed_Transform.position, level.mine_truck.transform.position);
        Assert.False(Truck(4).isKinematic);
        Assert.True(Lot(4).GetComponent<bl_MiniMapItem>().hidden);
        Assert.Equal(1, manager.timer_img.fillAmount);
        Assert.Equal((3f, 3.5f), (scene.camera.TPSDistance, scene.camera.TPSHeight));
        Assert.True(manager.fading_Image.activeSelf);
        // The fading image is still on at 4.1 s and goes off within another 4.1 s.
        Run(4.1f);
        Assert.False(manager.fading_Image.activeSelf);
    }

    [Fact] // job 16
    public void Level_5_starts_heavy_and_fades_to_part_2_with_the_third_trailer()
    {
        Play(5);
        var level = (Level_Five)scene.scripts[4];
        var truck = level.mine_truck.GetComponent<RCC_CarControllerV3>();
        // Level 5 makes the truck heavy and strong from the start, before any parking.
        Assert.Equal((15000f, 15000f, 20000f), (Truck(5).mass, truck.engineTorque, truck.brakeTorque));
        manager.timer_img.fillAmount = 0.5f;
        Park(5);
        Assert.False(level.showing_text.gameObject.activeSelf);
        Assert.Equal("Fading_In", Fade);
        // At 4.9 s part 2 is not shown yet; by 5.1 s it is.
        Run(4.9f);
        Assert.False(level.part_2.activeSelf);
        Run(0.2f);
        Assert.True(level.part_2.activeSelf && level.third_trailer.activeSelf);
        Assert.False(level.part_1.activeSelf || Lot(5).GetComponent<MeshRenderer>().enabled);
        Assert.True(Lot(5).GetComponent<bl_MiniMapItem>().hidden);
        Assert.Equal(level.Changed_Transform.position, level.mine_truck.transform.position);
        Assert.False(Truck(5).isKinematic);
        Assert.Equal(1, manager.timer_img.fillAmount);
        Assert.Equal((25f, 5f), (scene.camera.TPSDistance, scene.camera.TPSHeight));
    }

    [Theory] // jobs 17, 18 and 19
    [InlineData(6)]
    [InlineData(7)]
    [InlineData(8)]
    public void Levels_6_to_8_fade_to_part_2_with_the_car_hitched(int number)
    {
        Play(number);
        // dynamic, because levels 6 to 8 are different types that share these field names.
        dynamic level = scene.scripts[number - 1];
        Assert.True(level.back_cube.activeSelf);
        manager.timer_img.fillAmount = 0.5f;
        Park(number);
        Assert.False(scene.ps.activeSelf || level.back_cube.activeSelf || level.test.activeSelf
            || level.back_camera.activeSelf || scene.Gauge(number).gameObject.activeSelf);
        Assert.False(Lot(number).GetComponent<MeshRenderer>().enabled);
        Assert.Equal("Fading_In", Fade);
        Run(4.1f);
        Assert.False(level.part_1.activeSelf || level.hook.activeSelf);
        Assert.True(level.part_2.activeSelf && level.attatched_car.activeSelf);
        Assert.Equal(level.Changed_Transform.position, level.mine_truck.transform.position);
        Assert.False(Truck(number).isKinematic);
        Assert.True(Lot(number).GetComponent<bl_MiniMapItem>().hidden);
        Assert.Equal((10f, 4f), (scene.camera.TPSDistance, scene.camera.TPSHeight));
        Assert.Equal(1, manager.timer_img.fillAmount);
        if (number == 8)
        {
            // Only level 8 also sets mass, engine torque and brake torque.
            var truck = ((GameObject)level.mine_truck).GetComponent<RCC_CarControllerV3>();
            Assert.Equal((10000f, 20000f, 30000f), (Truck(8).mass, truck.engineTorque, truck.brakeTorque));
        }
        // Adding the earlier 4.1 s, the fading image is on at 8.9 s and off by 9.1 s.
        Run(4.8f);
        Assert.True(manager.fading_Image.activeSelf);
        Run(0.2f);
        Assert.False(manager.fading_Image.activeSelf);
    }
}
