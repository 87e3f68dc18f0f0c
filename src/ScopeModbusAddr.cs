/*
 * Turns a device name into a set of register addresses and stores them in static fields for the
 * rest of the program. Device picks a model number, and GetAllAddr then writes the fixed addresses
 * for that model into the shared fields. Until Device has run, every address field holds -1, so
 * callers must call Device before using any address.
 */
using System;

namespace ZenlaLin
{
    class ScopeModbusAddr
    {
        /// <summary>
        /// Set by Device and then passed to GetAllAddr as an argument, since GetAllAddr does not
        /// read this field itself.
        /// </summary>
        int model = -1;
        public static ScopeModbusAddr scopeModbus = new ScopeModbusAddr(); //声明对象

        public static int SamplingMode = -1;
        public static int SamplingInterval = -1;
        public static int SamplingObjects1_2 = -1;
        public static int SamplingObjects3_4 = -1;
        public static int TriggerObject1_2 = -1;
        public static int TriggerLevel1_2 = -1;
        public static int TriggerObject3_4 = -1;
        public static int TriggerLevel3_4 = -1;
        public static int TriggerConditions = -1;
        public static int TriggerPosition = -1;
        public static int StartSampling = -1;
        public static int ReadStatus = -1;
        public static int Readaddr = -1;

        public static int Samplingfrequency = -1;
        /// <summary>
        /// Returns true after filling the address fields. Those fields are static, so calling this
        /// on any instance changes the values seen by all code.
        /// </summary>
        public Boolean Device(string device)
        {
            // Every listed name and the default branch set the same model. An unknown name, or a
            // null string, which C# sends to default, still loads the model 0 addresses.
            switch (device)
            {
                case "RS Servo":
                    model = 0;
                    GetAllAddr(model);
                    break;
                case "DRV Servo":
                    model = 0;
                    GetAllAddr(model);
                    break;
                case "DRV-E Servo":
                    model = 0;
                    GetAllAddr(model);
                    break;
                case "RS-E Servo":
                    model = 0;
                    GetAllAddr(model);
                    break;
                case "RSC Servo":
                    model = 0;
                    GetAllAddr(model);
                    break;
                default:
                    model = 0;
                    GetAllAddr(model);
                    break;
            }
            // Never true here, because every branch of the switch sets model to 0.
            if (model == -1)
            {
                return false;
            }
            return true;
        }

        private void GetAllAddr(int model)
        {
            // Models 0 and 1 load identical addresses. Any other value leaves every field as it
            // was, which is -1 on a first call.
            switch (model)
            {
                case 0:
                    // The addresses run consecutively from 4209 to 4221, with Readaddr set apart
                    // at 4207 and 4208 left unassigned.
                    Readaddr = 4207;
                    Samplingfrequency = 4209;
                    SamplingMode = 4210;
                    SamplingInterval = 4211;
                    SamplingObjects1_2 = 4212;
                    SamplingObjects3_4 = 4213;
                    TriggerObject1_2 = 4214;
                    TriggerLevel1_2 = 4215;
                    TriggerObject3_4 = 4216;
                    TriggerLevel3_4 = 4217;
                    TriggerConditions = 4218;
                    TriggerPosition = 4219;
                    StartSampling = 4220;
                    ReadStatus = 4221;
                    break;
                case 1:
                    Readaddr = 4207;
                    Samplingfrequency = 4209;
                    SamplingMode = 4210;
                    SamplingInterval = 4211;
                    SamplingObjects1_2 = 4212;
                    SamplingObjects3_4 = 4213;
                    TriggerObject1_2 = 4214;
                    TriggerLevel1_2 = 4215;
                    TriggerObject3_4 = 4216;
                    TriggerLevel3_4 = 4217;
                    TriggerConditions = 4218;
                    TriggerPosition = 4219;
                    StartSampling = 4220;
                    ReadStatus = 4221;
                    break;
            }
        }


    }
}
