/*
 * Converts the vehicle networking types to and from UNet's NetworkReader and NetworkWriter, one
 * read/write pair per sync list or struct. A sync list goes as a ushort count followed by items
 * encoded by the list's own SerializeItem and DeserializeItem. Structs go field by field, with
 * ints as packed uint32, enums as Int32 and float arrays behind a ushort length. Each reader
 * consumes fields in exactly the order its writer emits them, so any field added, removed or
 * reordered must change on both sides, or every later field is misread.
 */
using UnityEngine;
using UnityEngine.Networking;

namespace Unity
{
    public class GeneratedNetworkCode
    {
        /// <summary>
        /// The list is cleared before it is refilled, so the received items replace its contents
        /// instead of being appended; a count of 0 leaves it empty.
        /// </summary>
        public static void _ReadStructSyncListVehicleTransform_RCC_UNetNetwork(NetworkReader reader, global::RCC_UNetNetwork.SyncListVehicleTransform instance)
        {
            ushort num = reader.ReadUInt16();
            instance.Clear();
            for (ushort i = 0; i < num; i++)
            {
                instance.AddInternal(instance.DeserializeItem(reader));
            }
        }

        /// <summary>
        /// Writes the count as a ushort, then each item in index order; the matching reader needs
        /// that prefix to know how many items follow.
        /// </summary>
        public static void _WriteStructSyncListVehicleTransform_RCC_UNetNetwork(NetworkWriter writer, global::RCC_UNetNetwork.SyncListVehicleTransform value)
        {
            ushort count = value.Count;
            writer.Write(count);
            for (ushort i = 0; i < count; i++)
            {
                value.SerializeItem(writer, value.GetItem(i));
            }
        }

        /// <summary>
        /// Same clear-then-fill layout as the transform list, here for input items.
        /// </summary>
        public static void _ReadStructSyncListVehicleInput_RCC_UNetNetwork(NetworkReader reader, global::RCC_UNetNetwork.SyncListVehicleInput instance)
        {
            ushort num = reader.ReadUInt16();
            instance.Clear();
            for (ushort i = 0; i < num; i++)
            {
                instance.AddInternal(instance.DeserializeItem(reader));
            }
        }

        /// <summary>
        /// Same count-then-items layout, matching _ReadStructSyncListVehicleInput.
        /// </summary>
        public static void _WriteStructSyncListVehicleInput_RCC_UNetNetwork(NetworkWriter writer, global::RCC_UNetNetwork.SyncListVehicleInput value)
        {
            ushort count = value.Count;
            writer.Write(count);
            for (ushort i = 0; i < count; i++)
            {
                value.SerializeItem(writer, value.GetItem(i));
            }
        }

        /// <summary>
        /// A null array is written as length 0, so the reader returns an empty array rather than
        /// null.
        /// </summary>
        public static void _WriteArraySingle_None(NetworkWriter writer, float[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort num = (ushort)value.Length;
            writer.Write(num);
            for (ushort i = 0; i < value.Length; i++)
            {
                writer.Write(value[i]);
            }
        }

        public static float[] _ReadArraySingle_None(NetworkReader reader)
        {
            // The length is a ushort widened to int, so it ranges from 0 to 65535; 0 returns a new
            // empty array.
            int num = reader.ReadUInt16();
            if (num == 0)
            {
                return new float[0];
            }
            float[] array = new float[num];
            for (int i = 0; i < num; i++)
            {
                array[i] = reader.ReadSingle();
            }
            return array;
        }

        /// <summary>
        /// Clear-then-fill read for configuration items; each item is decoded by the list's
        /// DeserializeItem.
        /// </summary>
        public static void _ReadStructSyncListVehicleConfigurations_RCC_UNetNetwork(NetworkReader reader, global::RCC_UNetNetwork.SyncListVehicleConfigurations instance)
        {
            ushort num = reader.ReadUInt16();
            instance.Clear();
            for (ushort i = 0; i < num; i++)
            {
                instance.AddInternal(instance.DeserializeItem(reader));
            }
        }

        /// <summary>
        /// Count-then-items write, read back by _ReadStructSyncListVehicleConfigurations.
        /// </summary>
        public static void _WriteStructSyncListVehicleConfigurations_RCC_UNetNetwork(NetworkWriter writer, global::RCC_UNetNetwork.SyncListVehicleConfigurations value)
        {
            ushort count = value.Count;
            writer.Write(count);
            for (ushort i = 0; i < count; i++)
            {
                value.SerializeItem(writer, value.GetItem(i));
            }
        }

        /// <summary>
        /// Clear-then-fill read for light items.
        /// </summary>
        public static void _ReadStructSyncListVehicleLights_RCC_UNetNetwork(NetworkReader reader, global::RCC_UNetNetwork.SyncListVehicleLights instance)
        {
            ushort num = reader.ReadUInt16();
            instance.Clear();
            for (ushort i = 0; i < num; i++)
            {
                instance.AddInternal(instance.DeserializeItem(reader));
            }
        }

        /// <summary>
        /// Count-then-items write for light items.
        /// </summary>
        public static void _WriteStructSyncListVehicleLights_RCC_UNetNetwork(NetworkWriter writer, global::RCC_UNetNetwork.SyncListVehicleLights value)
        {
            ushort count = value.Count;
            writer.Write(count);
            for (ushort i = 0; i < count; i++)
            {
                value.SerializeItem(writer, value.GetItem(i));
            }
        }

        /// <summary>
        /// The field order must match _WriteVehicleInput: seven floats, then gear and direction as
        /// packed uints, then changingGear, fuelInput, engineRunning and canGoReverseNow.
        /// </summary>
        public static global::RCC_UNetNetwork.VehicleInput _ReadVehicleInput_RCC_UNetNetwork(NetworkReader reader)
        {
            return new global::RCC_UNetNetwork.VehicleInput
            {
                gasInput = reader.ReadSingle(),
                brakeInput = reader.ReadSingle(),
                steerInput = reader.ReadSingle(),
                handbrakeInput = reader.ReadSingle(),
                boostInput = reader.ReadSingle(),
                clutchInput = reader.ReadSingle(),
                idleInput = reader.ReadSingle(),
                gear = (int)reader.ReadPackedUInt32(),
                direction = (int)reader.ReadPackedUInt32(),
                changingGear = reader.ReadBoolean(),
                fuelInput = reader.ReadSingle(),
                engineRunning = reader.ReadBoolean(),
                canGoReverseNow = reader.ReadBoolean(),
            };
        }

        public static void _WriteVehicleInput_RCC_UNetNetwork(NetworkWriter writer, global::RCC_UNetNetwork.VehicleInput value)
        {
            writer.Write(value.gasInput);
            writer.Write(value.brakeInput);
            writer.Write(value.steerInput);
            writer.Write(value.handbrakeInput);
            writer.Write(value.boostInput);
            writer.Write(value.clutchInput);
            writer.Write(value.idleInput);
            // gear is cast to uint for packing and cast back to int on read; a negative value such
            // as -1 is sent as 4294967295, which packs into more bytes than a small positive value
            // but still returns as -1.
            writer.WritePackedUInt32((uint)value.gear);
            writer.WritePackedUInt32((uint)value.direction);
            writer.Write(value.changingGear);
            writer.Write(value.fuelInput);
            writer.Write(value.engineRunning);
            writer.Write(value.canGoReverseNow);
        }

        /// <summary>
        /// The indicator enum travels as a 32-bit int, so its numeric values must be the same on
        /// both ends.
        /// </summary>
        public static global::RCC_UNetNetwork.VehicleLights _ReadVehicleLights_RCC_UNetNetwork(NetworkReader reader)
        {
            return new global::RCC_UNetNetwork.VehicleLights
            {
                lowBeamHeadLightsOn = reader.ReadBoolean(),
                highBeamHeadLightsOn = reader.ReadBoolean(),
                indicatorsOn = (global::RCC_CarControllerV3.IndicatorsOn)reader.ReadInt32()
            };
        }

        public static void _WriteVehicleLights_RCC_UNetNetwork(NetworkWriter writer, global::RCC_UNetNetwork.VehicleLights value)
        {
            writer.Write(value.lowBeamHeadLightsOn);
            writer.Write(value.highBeamHeadLightsOn);
            writer.Write((int)value.indicatorsOn);
        }

        /// <summary>
        /// Reads position, rotation, linear velocity and angular velocity in the order
        /// _WriteVehicleTransform writes them.
        /// </summary>
        public static global::RCC_UNetNetwork.VehicleTransform _ReadVehicleTransform_RCC_UNetNetwork(NetworkReader reader)
        {
            return new global::RCC_UNetNetwork.VehicleTransform
            {
                position = reader.ReadVector3(),
                rotation = reader.ReadQuaternion(),
                rigidLinearVelocity = reader.ReadVector3(),
                rigidAngularVelocity = reader.ReadVector3(),
            };
        }

        public static void _WriteVehicleTransform_RCC_UNetNetwork(NetworkWriter writer, global::RCC_UNetNetwork.VehicleTransform value)
        {
            writer.Write(value.position);
            writer.Write(value.rotation);
            writer.Write(value.rigidLinearVelocity);
            writer.Write(value.rigidAngularVelocity);
        }

        /// <summary>
        /// cambers is read partway through by _ReadArraySingle_None, so its length prefix and
        /// floats are consumed before applyEngineTorqueToExtraRearWheelColliders. totalGears is
        /// packed like gear and direction, and wheelTypeChoise arrives as an Int32.
        /// </summary>
        public static global::RCC_UNetNetwork.VehicleConfigurations _ReadVehicleConfigurations_RCC_UNetNetwork(NetworkReader reader)
        {
            return new global::RCC_UNetNetwork.VehicleConfigurations
            {
                gear = (int)reader.ReadPackedUInt32(),
                direction = (int)reader.ReadPackedUInt32(),
                changingGear = reader.ReadBoolean(),
                semiAutomaticGear = reader.ReadBoolean(),
                fuelInput = reader.ReadSingle(),
                engineRunning = reader.ReadBoolean(),
                cambers = _ReadArraySingle_None(reader),
                applyEngineTorqueToExtraRearWheelColliders = reader.ReadBoolean(),
                wheelTypeChoise = (global::RCC_CarControllerV3.WheelType)reader.ReadInt32(),
                biasedWheelTorque = reader.ReadSingle(),
                canGoReverseNow = reader.ReadBoolean(),
                engineTorque = reader.ReadSingle(),
                brakeTorque = reader.ReadSingle(),
                minEngineRPM = reader.ReadSingle(),
                maxEngineRPM = reader.ReadSingle(),
                engineInertia = reader.ReadSingle(),
                useRevLimiter = reader.ReadBoolean(),
                useExhaustFlame = reader.ReadBoolean(),
                useClutchMarginAtFirstGear = reader.ReadBoolean(),
                highspeedsteerAngle = reader.ReadSingle(),
                highspeedsteerAngleAtspeed = reader.ReadSingle(),
                antiRollFrontHorizontal = reader.ReadSingle(),
                antiRollRearHorizontal = reader.ReadSingle(),
                antiRollVertical = reader.ReadSingle(),
                maxspeed = reader.ReadSingle(),
                engineHeat = reader.ReadSingle(),
                engineHeatMultiplier = reader.ReadSingle(),
                totalGears = (int)reader.ReadPackedUInt32(),
                gearShiftingDelay = reader.ReadSingle(),
                gearShiftingThreshold = reader.ReadSingle(),
                clutchInertia = reader.ReadSingle(),
                NGear = reader.ReadBoolean(),
                launched = reader.ReadSingle(),
                ABS = reader.ReadBoolean(),
                TCS = reader.ReadBoolean(),
                ESP = reader.ReadBoolean(),
                steeringHelper = reader.ReadBoolean(),
                tractionHelper = reader.ReadBoolean(),
                applyCounterSteering = reader.ReadBoolean(),
                useNOS = reader.ReadBoolean(),
                useTurbo = reader.ReadBoolean(),
            };
        }

        /// <summary>
        /// Same encoding as _WriteArraySingle_None; the configuration writer calls this one, and
        /// _ReadArraySingle_None reads its output back.
        /// </summary>
        public static void _WriteArraySingle_None2(NetworkWriter writer, float[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            ushort num = (ushort)value.Length;
            writer.Write(num);
            for (ushort i = 0; i < value.Length; i++)
            {
                writer.Write(value[i]);
            }
        }

        /// <summary>
        /// Mirrors _ReadVehicleConfigurations field for field; a mismatch in either order shifts
        /// every field after it.
        /// </summary>
        public static void _WriteVehicleConfigurations_RCC_UNetNetwork(NetworkWriter writer, global::RCC_UNetNetwork.VehicleConfigurations value)
        {
            writer.WritePackedUInt32((uint)value.gear);
            writer.WritePackedUInt32((uint)value.direction);
            writer.Write(value.changingGear);
            writer.Write(value.semiAutomaticGear);
            writer.Write(value.fuelInput);
            writer.Write(value.engineRunning);
            // cambers goes with its ushort length prefix in the middle of the struct, at the same
            // position the reader expects it.
            _WriteArraySingle_None2(writer, value.cambers);
            writer.Write(value.applyEngineTorqueToExtraRearWheelColliders);
            writer.Write((int)value.wheelTypeChoise);
            writer.Write(value.biasedWheelTorque);
            writer.Write(value.canGoReverseNow);
            writer.Write(value.engineTorque);
            writer.Write(value.brakeTorque);
            writer.Write(value.minEngineRPM);
            writer.Write(value.maxEngineRPM);
            writer.Write(value.engineInertia);
            writer.Write(value.useRevLimiter);
            writer.Write(value.useExhaustFlame);
            writer.Write(value.useClutchMarginAtFirstGear);
            writer.Write(value.highspeedsteerAngle);
            writer.Write(value.highspeedsteerAngleAtspeed);
            writer.Write(value.antiRollFrontHorizontal);
            writer.Write(value.antiRollRearHorizontal);
            writer.Write(value.antiRollVertical);
            writer.Write(value.maxspeed);
            writer.Write(value.engineHeat);
            writer.Write(value.engineHeatMultiplier);
            writer.WritePackedUInt32((uint)value.totalGears);
            writer.Write(value.gearShiftingDelay);
            writer.Write(value.gearShiftingThreshold);
            writer.Write(value.clutchInertia);
            writer.Write(value.NGear);
            writer.Write(value.launched);
            writer.Write(value.ABS);
            writer.Write(value.TCS);
            writer.Write(value.ESP);
            writer.Write(value.steeringHelper);
            writer.Write(value.tractionHelper);
            writer.Write(value.applyCounterSteering);
            writer.Write(value.useNOS);
            writer.Write(value.useTurbo);
        }
    }
}
