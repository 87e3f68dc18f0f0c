/*
 * Holds per-channel integer settings for sampling modes 0 to 4 and 10, with one class per mode and
 * four public fields per class for channels 1 to 4. Each class also exposes one static instance,
 * created when the class is first used, so code that reads or writes through Sm0, Sm1 and so on
 * shares the same values across the program. All fields start at 0, and nothing here checks or
 * changes them; any meaning or range comes from the code that uses them.
 */
namespace ZenlaLin
{
    public class Samplingmode0
    {
        public int samplingmode0_CH1=0;
    public int samplingmode0_CH2=0;
    public int samplingmode0_CH3=0;
    public int samplingmode0_CH4=0;
        /// <summary>
        /// Values written through this shared instance are seen by every user of Sm0, while an
        /// instance made with new keeps its own separate copy.
        /// </summary>
        public static Samplingmode0 Sm0 = new Samplingmode0();
    }



    public class Samplingmode1
    {
        public int samplingmode1_CH1=0;
    public int samplingmode1_CH2=0;
    public int samplingmode1_CH3=0;
    public int samplingmode1_CH4=0;
        public static Samplingmode1 Sm1 = new Samplingmode1();
    }



    public class Samplingmode2
    {
        public int samplingmode2_CH1=0;
    public int samplingmode2_CH2=0;
    public int samplingmode2_CH3=0;
    public int samplingmode2_CH4=0;
        public static Samplingmode2 Sm2 = new Samplingmode2();
    }

    public class Samplingmode3
    {
        public int samplingmode3_CH1=0;
    public int samplingmode3_CH2=0;
    public int samplingmode3_CH3=0;
    public int samplingmode3_CH4=0;
        public static Samplingmode3 Sm3 = new Samplingmode3();
    }

    public class Samplingmode4
    {
        public int samplingmode4_CH1=0;
    public int samplingmode4_CH2=0;
    public int samplingmode4_CH3=0;
    public int samplingmode4_CH4=0;
        public static Samplingmode4 Sm4 = new Samplingmode4();
    }
    /// <summary>
    /// Mode 10 follows the same pattern; there are no classes for modes 5 to 9.
    /// </summary>
    public class Samplingmode10
    {
        public int samplingmode10_CH1=0;
    public int samplingmode10_CH2=0;
    public int samplingmode10_CH3=0;
    public int samplingmode10_CH4=0;
        public static Samplingmode10 Sm10 = new Samplingmode10();
    }

}
