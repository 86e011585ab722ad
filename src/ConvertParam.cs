/*
 * Carries the options for one image conversion, with default values and value equality for telling
 * whether the settings have changed.
 */
namespace Zisui
{
    public struct ConvertParam
    {
        public int sharpness;
        public int contrast;
        public ReductionType redtype;
        public int redvalue;
        public ReductAlgorithm algorithm;
        public GrayScale gray;
        public SaveFormat format;
        public Rotate rotate;
        public bool timestamp;
        public bool number;

        /// <summary>
        /// Compares every field except number, so two parameter sets that differ only in that flag
        /// count as equal.
        /// </summary>
        public static bool operator ==(ConvertParam a, ConvertParam b)
        {
            return a.algorithm == b.algorithm &&
                a.contrast == b.contrast &&
                a.redtype == b.redtype &&
                a.redvalue == b.redvalue &&
                a.sharpness == b.sharpness &&
                a.gray == b.gray &&
                a.format == b.format &&
                a.rotate == b.rotate &&
                a.timestamp == b.timestamp;
        }

        /// <summary>
        /// 変換パラメータのデフォルト値
        /// </summary>
        public static ConvertParam Default
        {
            get
            {
                // Fields not listed keep their zero value, so number is false. Vertical with 480
                // shrinks any image taller than 480 pixels to that height.
                return new ConvertParam()
                {
                    sharpness = 100,
                    contrast = 0,
                    redtype = ReductionType.Vertical,
                    redvalue = 480,
                    gray = GrayScale.GrayOnly,
                    algorithm = ReductAlgorithm.HiResample,
                    format = SaveFormat.Jpeg80,
                    rotate = Rotate.R0,
                    timestamp = false,
                };
            }
        }

        public static bool operator !=(ConvertParam a, ConvertParam b)
        {
            return !(a == b);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // The type check rejects null and other boxed types before the unboxing cast, which
            // would otherwise throw.
            if (object.ReferenceEquals(obj, null) || GetType() != obj.GetType())
            {
                return false;
            }

            return (ConvertParam)obj == this;
        }
    }
}
