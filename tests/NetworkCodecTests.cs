/*
 * Checks that the generated writers and readers for the vehicle network structs and their sync
 * lists give back what they wrote, through NetworkWriter and NetworkReader. RoundTrip writes into
 * a fresh writer, reads from its bytes and asserts the stream is used up, so a reader that takes
 * too few or too many bytes fails as surely as one that gets a value wrong. The sync-list test
 * writes four lists into one stream and reads them back in the same order, so every list must
 * consume exactly its own bytes.
 */
using System;
using Unity;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class NetworkCodecTests
{
    static T RoundTrip<T>(Action<NetworkWriter> write, Func<NetworkReader, T> read)
    {
        NetworkWriter writer = new NetworkWriter();
        write(writer);
        NetworkReader reader = new NetworkReader(writer.ToArray());
        T value = read(reader);
        Assert.Equal(reader.BaseStream.Length, reader.BaseStream.Position);
        return value;
    }

    /// <summary>
    /// Every field holds a non-default value, so a field that isn't written or read comes back as
    /// its default and fails the comparison.
    /// </summary>
    static readonly RCC_UNetNetwork.VehicleInput input = new RCC_UNetNetwork.VehicleInput
    {
        gasInput = 1f, brakeInput = 0.25f, steerInput = -1f, handbrakeInput = 0.5f, boostInput = 0.75f, clutchInput = 0.125f,
        idleInput = 0.375f, gear = 3, direction = 1, changingGear = true, fuelInput = 0.9f, engineRunning = true, canGoReverseNow = true,
    };
    static readonly RCC_UNetNetwork.VehicleLights lights = new RCC_UNetNetwork.VehicleLights
    {
        highBeamHeadLightsOn = true, indicatorsOn = RCC_CarControllerV3.IndicatorsOn.Left,
    };
    static readonly RCC_UNetNetwork.VehicleTransform place = new RCC_UNetNetwork.VehicleTransform
    {
        position = new Vector3(1f, 2f, 3f), rotation = new Quaternion(0f, 0.6f, 0f, 0.8f),
        rigidLinearVelocity = new Vector3(0f, 0f, 40f), rigidAngularVelocity = new Vector3(0.5f, 0f, -0.5f),
    };
    /// <summary>
    /// Enum, bool, int and float fields all appear, and cambers mixes positive, negative and zero
    /// values.
    /// </summary>
    static readonly RCC_UNetNetwork.VehicleConfigurations setup = new RCC_UNetNetwork.VehicleConfigurations
    {
        gear = 2, direction = 1, semiAutomaticGear = true, fuelInput = 0.5f, cambers = new[] { 1.5f, -2f, 0f, 3.25f },
        wheelTypeChoise = RCC_CarControllerV3.WheelType.BIASED, biasedWheelTorque = 0.7f, engineTorque = 2000f, brakeTorque = 3000f,
        minEngineRPM = 800f, maxEngineRPM = 7000f, maxspeed = 240f, totalGears = 6, gearShiftingDelay = 0.35f, ABS = true, useTurbo = true,
    };

    [Fact]
    public void EachStructReadsBackWhatWasWritten()
    {
        Assert.Equal(input, RoundTrip(w => GeneratedNetworkCode._WriteVehicleInput_RCC_UNetNetwork(w, input), GeneratedNetworkCode._ReadVehicleInput_RCC_UNetNetwork));
        Assert.Equal(lights, RoundTrip(w => GeneratedNetworkCode._WriteVehicleLights_RCC_UNetNetwork(w, lights), GeneratedNetworkCode._ReadVehicleLights_RCC_UNetNetwork));
        Assert.Equal(place, RoundTrip(w => GeneratedNetworkCode._WriteVehicleTransform_RCC_UNetNetwork(w, place), GeneratedNetworkCode._ReadVehicleTransform_RCC_UNetNetwork));
        // A read struct holds a new cambers array, which Assert.Equal would compare by reference;
        // Equivalent with strict compares the contents and every member.
        Assert.Equivalent(setup, RoundTrip(w => GeneratedNetworkCode._WriteVehicleConfigurations_RCC_UNetNetwork(w, setup), GeneratedNetworkCode._ReadVehicleConfigurations_RCC_UNetNetwork), strict: true);
    }

    [Fact]
    public void EachSyncListReadsBackWhatWasWritten()
    {
        var inputs = new RCC_UNetNetwork.SyncListVehicleInput();
        var lightList = new RCC_UNetNetwork.SyncListVehicleLights();
        var places = new RCC_UNetNetwork.SyncListVehicleTransform();
        var setups = new RCC_UNetNetwork.SyncListVehicleConfigurations();
        inputs.AddInternal(input);
        // 300 is more than one byte holds, so a writer that narrowed gear would read back a
        // different number.
        inputs.AddInternal(new RCC_UNetNetwork.VehicleInput { gear = 300 });
        lightList.AddInternal(lights);
        places.AddInternal(place);
        setups.AddInternal(setup);
        NetworkWriter writer = new NetworkWriter();
        GeneratedNetworkCode._WriteStructSyncListVehicleInput_RCC_UNetNetwork(writer, inputs);
        GeneratedNetworkCode._WriteStructSyncListVehicleLights_RCC_UNetNetwork(writer, lightList);
        GeneratedNetworkCode._WriteStructSyncListVehicleTransform_RCC_UNetNetwork(writer, places);
        GeneratedNetworkCode._WriteStructSyncListVehicleConfigurations_RCC_UNetNetwork(writer, setups);

        NetworkReader reader = new NetworkReader(writer.ToArray());
        var inputsRead = new RCC_UNetNetwork.SyncListVehicleInput();
        var lightsRead = new RCC_UNetNetwork.SyncListVehicleLights();
        var placesRead = new RCC_UNetNetwork.SyncListVehicleTransform();
        var setupsRead = new RCC_UNetNetwork.SyncListVehicleConfigurations();
        // The target list already holds one item; reading must replace it, since the expected
        // count is 2 for the two items written, not 3.
        inputsRead.AddInternal(input);
        GeneratedNetworkCode._ReadStructSyncListVehicleInput_RCC_UNetNetwork(reader, inputsRead);
        GeneratedNetworkCode._ReadStructSyncListVehicleLights_RCC_UNetNetwork(reader, lightsRead);
        GeneratedNetworkCode._ReadStructSyncListVehicleTransform_RCC_UNetNetwork(reader, placesRead);
        GeneratedNetworkCode._ReadStructSyncListVehicleConfigurations_RCC_UNetNetwork(reader, setupsRead);

        Assert.Equal(2, inputsRead.Count);
        Assert.Equal(input, inputsRead.GetItem(0));
        Assert.Equal(300, inputsRead.GetItem(1).gear);
        Assert.Equal(1, lightsRead.Count);
        Assert.Equal(lights, lightsRead.GetItem(0));
        Assert.Equal(place, placesRead.GetItem(0));
        Assert.Equivalent(setup, setupsRead.GetItem(0), strict: true);
        // The four lists share one stream; ending exactly at its length shows each reader stopped
        // where its writer ended.
        Assert.Equal(reader.BaseStream.Length, reader.BaseStream.Position);
    }

    [Fact]
    public void NullFloatArrayReadsBackEmpty()
    {
        // A null array is written and comes back as an empty array, not null.
        float[] read = RoundTrip(w => GeneratedNetworkCode._WriteArraySingle_None(w, null), GeneratedNetworkCode._ReadArraySingle_None);

        Assert.Empty(read);
    }
}
