/*
 * Moves a car onto a level's marks by placing it at offsets from the spawn point and running time,
 * then checks pick-up, drop-off and parking through PickPassenger's counters, Objectives and the
 * level panels. Level 2 has a pick-up point and a station; level 1 is a parking level.
 */
using UnityEngine;
using Xunit;

public class PassengerTests : GameTest
{
    /// <summary>
    /// Places the car z units ahead of the current level's spawn point (Levels is zero-based, hence
    /// CurrentLevel - 1) and runs the given seconds.
    /// </summary>
    static LevelManager Drive(LevelManager level, float z, float seconds)
    {
        level.PlayerMain.transform.position = level.Levels[GameManager.Instance.CurrentLevel - 1].SpawnPoint.position + new Vector3(0, 0, z);
        Host.Run(seconds);
        return level;
    }

    [Fact]
    public void PickUpSeatsOnePassengerEveryTwoSecondsThenRevealsTheStation()
    {
        LevelManager level = StartLevel(2, 0);
        level.HideInstruction();
        GameObject pickPoint = level.Levels[1].DropPoints[0], station = level.Levels[1].DropPoints[1];
        // At 20 units the car sits on the pick-up point; within a second the point's trigger and
        // map marker turn off, the car is held kinematic and the first passenger boards through
        // door 1.
        PickPassenger car = Drive(level, 20, 1).PlayerMain.GetComponent<PickPassenger>();
        Assert.False(pickPoint.GetComponent<BoxCollider>().enabled || pickPoint.GetComponent<bl_MiniMapItem>().enabled);
        Assert.True(level.PlayerMain.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(1, car.doorNum);
        Assert.Equal(1, car.i);
        // The second passenger boards 1.1 s later, which completes the pick-up, drops Objectives
        // from 2 to 1, reveals the station and frees the car.
        Host.Run(1.1f);
        Assert.Equal(2, car.i);
        Assert.Equal(1, GameManager.Instance.Objectives);
        Assert.True(station.activeSelf);
        Assert.False(level.PlayerMain.GetComponent<Rigidbody>().isKinematic);
        Host.Run(2.5f);
        // Seated passengers are parented to the sitting points, so they move with the car.
        Drive(level, 30, Host.Frame);
        for (int k = 0; k < 2; k++)
        {
            Assert.Same(car.SittingPoints[k], car.Passenger[k].transform.parent);
            Assert.Equal(0, Vector3.Distance(car.SittingPoints[k].position, car.Passenger[k].transform.position), 2);
        }
    }

    [Fact]
    public void DropOffWalksThePassengersToTheStationAndWinsTheLevel()
    {
        LevelManager level = StartLevel(2, 0);
        level.HideInstruction();
        // Five seconds at 20 complete the pick-up; at 40 the drop-off starts, holding the car
        // while j counts passengers leaving.
        PickPassenger car = Drive(Drive(level, 20, 5), 40, 1).PlayerMain.GetComponent<PickPassenger>();
        Assert.True(level.PlayerMain.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(1, car.j);
        Host.Run(1.05f);
        // Objectives reaches 0 about a second later, and the win panel follows two seconds after
        // that, with each passenger unparented at a finish point and the counters cleared.
        Assert.Equal(0, GameManager.Instance.Objectives);
        Host.Run(2.1f);
        Assert.True(level.Game_Elements.LevelComplete.activeSelf);
        FinishPoint[] stops = level.Levels[1].DropPoints[1].GetComponentsInChildren<FinishPoint>();
        for (int k = 0; k < 2; k++)
        {
            Assert.Null(car.Passenger[k].transform.parent);
            Assert.Equal(0, Vector3.Distance(stops[k].transform.position, car.Passenger[k].transform.position), 2);
        }
        Assert.Equal(0, car.i + car.j + car.Children.Count);
        Assert.False(level.PlayerMain.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void ParkingWinsOnlyWhileTheVehicleCoversAllThreeFinishMarks()
    {
        // Vehicle 2 on level 1: at 18.5 units it does not cover all three marks, so the objective
        // stays; at 20 it does, and the level is won after the two-second delay, raising progress
        // to 2.
        LevelManager level = StartLevel(1, 2);
        level.HideInstruction();
        Drive(level, 18.5f, 1);
        Assert.Equal(1, GameManager.Instance.Objectives);
        Drive(level, 20, 2.1f);
        Assert.True(level.Game_Elements.LevelComplete.activeSelf);
        Assert.Equal(2, Preferences.Instance.Level);
        // The completion sound plays once; moving on to 22 and restoring the objective shows that
        // no win is counted off the marks.
        Host.Run(1);
        Assert.Single(level.SFX_Elements.FXAudioSource.Played);
        Drive(level, 22, Host.Frame);
        GameManager.Instance.Objectives = 1;
        Host.Run(Host.Frame);
        Assert.Equal(1, GameManager.Instance.Objectives);
    }
}
