using System;

namespace ConstructionDataManager
{
    /// <summary>
    /// Represents a distance value
    /// </summary>
    public class DistanceValue
    {
        /// <summary>
        /// Minimal Metre value
        /// </summary>
        public const double MinMetre = -99999999.999;

        /// <summary>
        /// Maximal Metre value
        /// </summary>
        public const double MaxMetre = 99999999.999;

        /// <summary>
        /// Minimal Int Feet value
        /// </summary>
        public const double MinIntFeetDecimal = -99999999.99;

        /// <summary>
        /// Maximal Int Feet value
        /// </summary>
        public const double MaxIntFeetDecimal = 99999999.99;

        /// <summary>
        /// Minimal US Feet value
        /// </summary>
        public const double MinUsFeetDecimal = -99999999.99;

        /// <summary>
        /// Maximal US Feet value
        /// </summary>
        public const double MaxUsFeetDecimal = 99999999.99;

        /// <summary>
        /// Minimal US Feet value
        /// </summary>
        public const int MinFeet16 = -99999999;

        /// <summary>
        /// Maximal US Feet value
        /// </summary>
        public const int MaxFeet16 = 99999999;

        /// <summary>
        /// Minimal US Inch value
        /// </summary>
        public const int MinInch = 0;

        /// <summary>
        /// Maximal US Inch value
        /// </summary>
        public const int MaxInch = 11;

        // only "int"
        public const int MinInch2 = -999999999;

        // only "int"
        public const int MaxInch2 = 999999999;

        /// <summary>
        /// Minimal US 1 / 16 Inch value
        /// </summary>
        public const int MinInch16 = 0;

        /// <summary>
        /// Maximal US 1 / 16 Inch value
        /// </summary>
        public const int MaxInch16 = 15;

        /// <summary>
        /// Minimal Millimetre value
        /// </summary>
        public const double MinMillimetre = -99999999999.0;

        /// <summary>
        /// Maximal Millimetre value
        /// </summary>
        public const double MaxMillimetre = 99999999999.0;

        /// <summary>
        /// Minimal US Inch decimal
        /// </summary>
        public const double MinUsInchDecimal = -999999999.99;

        /// <summary>
        /// Maximal US Inch decimal
        /// </summary>
        public const double MaxUsInchDecimal = 999999999.99;

        // conversion factors
        public const double MeterToIntFeetFactor = 3.2808399;
        /// <summary>
        /// The US survey foot is exactly 1200/3937 m, so metres become US feet by multiplying by
        /// 3937/1200 (3.2808333...). Example: 100 m is 328.0833 US ft, while the rounded
        /// international factor above gives 328.08399 int ft.
        /// </summary>
        public const double MeterToUsFeetFactor1 = 3937d;
        public const double MeterToUsFeetFactor2 = 1200d;
        public const double MeterToMillimeterFactor = 1000d;
        /// <summary>
        /// 12 inches per foot; the 192 in USFeet_to_USFeet16 is 12 × 16 sixteenths.
        /// </summary>
        public const double UsFeetToUsInchFactor = 12d;

        /// <summary>
        /// Indicates if the Zero value has a negative sign
        /// </summary>
        private bool negativeZero;

        /// <summary>
        /// Gets or sets the null Property
        /// </summary>
        public bool IsNull
        {
            get { return isNull; }
            // Any assignment, true or false, clears every field and leaves the instance null; only
            // SetValue or a constructor gives it a value again.
            set
            {
                isNull = true;
                negativeZero = false;
                floatUnit = ValueUnit.Metre;
                floatValue = 0.0;
                feet = 0;
                inch = 0;
                inch16 = 0;
            }
        }

        /// <summary>
        /// Gets the float value of the distance
        /// </summary>
        public double FloatValue
        {
            get
            {
                // A null value throws here; check IsNull first.
                if (isNull)
                    throw new InvalidOperationException("DistanceValue is Null");
                return floatValue;
            }
        }

        /// <summary>
        /// Gets the float unit the distance
        /// </summary>
        public ValueUnit FloatUnit
        {
            get
            {
                if (isNull)
                    throw new InvalidOperationException("DistanceValue is Null");
                return floatUnit;
            }
        }



        /// <summary>
        /// New instances start null. The parameterless constructor keeps them null, and the
        /// To...String methods then return "-".
        /// </summary>
        private bool isNull = true;

        /// <summary>
        /// Only Metre, IntFeetDecimal or USFeetDecimal are stored; millimetre and inch input is
        /// converted to one of these.
        /// </summary>
        private ValueUnit floatUnit;

        private double floatValue;

        /// <summary>
        /// feet, inch and inch16 cache the value in US feet, rounded to the nearest sixteenth of an
        /// inch. The sign sits on feet only, inch stays 0..11 and inch16 0..15, and negativeZero
        /// marks a negative value whose feet part is 0.
        /// </summary>
        private int feet;

        private int inch;

        private int inch16;

        /// <summary>
        /// Initializes a new instance of the Distance class
        /// </summary>
        public DistanceValue()
        {

        }

        /// <summary>
        /// Initializes a new instance of the Distance class
        /// </summary>
        /// <param name="floatUnit"></param>
        /// <param name="floatValue"></param>
        public DistanceValue(ValueUnit floatUnit, double floatValue)
        {
            this.SetValue(floatUnit, floatValue);
        }


        /// <summary>
        /// Initializes a new instance of the Distance class
        /// </summary>
        /// <param name="displayUnit"></param>
        /// <param name="floatValue"></param>
        public DistanceValue(DisplayUnit displayUnit, double floatValue)
        {
            this.SetValue(displayUnit, floatValue);
        }


        /// <summary>
        /// Initializes a new instance of the Distance class
        /// </summary>
        /// <param name="displayUnit"></param>
        /// <param name="feet"></param>
        /// <param name="inch"></param>
        /// <param name="inch16"></param>
        /// <param name="negativeZero"></param>
        public DistanceValue(DisplayUnit displayUnit, int feet, int inch, int inch16, bool negativeZero)
        {
            this.SetValue(displayUnit, feet, inch, inch16, negativeZero);
        }


        /// <summary>
        /// Clones the distance object
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Copies fields directly instead of calling SetValue, so the clone keeps the exact
            // cached breakdown with no reconversion.
            DistanceValue val = new DistanceValue();
            val.isNull = this.isNull;
            val.negativeZero = this.negativeZero;
            val.floatUnit = this.floatUnit;
            val.floatValue = this.floatValue;
            val.feet = this.feet;
            val.inch = this.inch;
            val.inch16 = this.inch16;
            return val;
        }


        /// <summary>
        /// Inits the distance using a generic float value
        /// </summary>
        /// <param name="floatUnit">generic Unit</param>
        /// <param name="floatValue">value</param>
        public void SetValue(ValueUnit floatUnit, double floatValue)
        {
            // The value is stored as given; the feet/inch breakdown is always derived through US
            // feet, whatever the unit.
            this.floatUnit = floatUnit;
            this.floatValue = floatValue;

            this.isNull = false;

            switch (floatUnit)
            {
                case ValueUnit.Metre:
                    USFeet_to_USFeet16(
                        Meter_to_USFeet(floatValue),
                        ref this.feet, ref this.inch, ref this.inch16, ref this.negativeZero);
                    break;
                case ValueUnit.IntFeetDecimal:
                    USFeet_to_USFeet16(
                        IntFeet_to_USFeet(floatValue),
                        ref this.feet, ref this.inch, ref this.inch16, ref this.negativeZero);
                    break;
                case ValueUnit.USFeetDecimal:
                    USFeet_to_USFeet16(
                        floatValue,
                        ref this.feet, ref this.inch, ref this.inch16, ref this.negativeZero);
                    break;

                default:
                    break;
            }
        }


        /// <summary>
        /// Inits the distance using a display float value
        /// </summary>
        /// <param name="floatUnit">generic Unit</param>
        /// <param name="floatValue">value</param>
        public void SetValue(DisplayUnit floatUnit, double floatValue)
        {
            this.isNull = false;

            switch (floatUnit)
            {
                case DisplayUnit.Metre:
                    this.floatUnit = ValueUnit.Metre;
                    this.floatValue = floatValue;
                    USFeet_to_USFeet16(
                        Meter_to_USFeet(floatValue),
                        ref this.feet, ref this.inch, ref this.inch16, ref this.negativeZero);
                    break;
                // Millimetres are stored as metres, so FloatUnit then reports Metre. Example: 1500
                // mm becomes 1.5 m, i.e. 4.92125 US ft, cached as 4 ft 11 in 1/16.
                case DisplayUnit.Millimetre:
                    this.floatUnit = ValueUnit.Metre;
                    this.floatValue = Millimeter_to_Meter(floatValue);
                    USFeet_to_USFeet16(
                        Meter_to_USFeet(this.floatValue),
                        ref this.feet, ref this.inch, ref this.inch16, ref this.negativeZero);
                    break;
                case DisplayUnit.USFeetDecimal:
                    this.floatUnit = ValueUnit.USFeetDecimal;
                    this.floatValue = floatValue;
                    USFeet_to_USFeet16(
                        this.floatValue,
                        ref this.feet, ref this.inch, ref this.inch16, ref this.negativeZero);
                    break;
                case DisplayUnit.IntFeetDecimal:
                    this.floatUnit = ValueUnit.IntFeetDecimal;
                    this.floatValue = floatValue;
                    USFeet_to_USFeet16(
                        IntFeet_to_USFeet(this.floatValue),
                        ref this.feet, ref this.inch, ref this.inch16, ref this.negativeZero);
                    break;
                // Inches are stored as US feet, so FloatUnit reports USFeetDecimal: 30 in becomes
                // 2.5.
                case DisplayUnit.USInchDecimal:
                    this.floatUnit = ValueUnit.USFeetDecimal;
                    this.floatValue = USInch_to_UsFeet(floatValue);
                    USFeet_to_USFeet16(
                        this.floatValue,
                        ref this.feet, ref this.inch, ref this.inch16, ref this.negativeZero);
                    break;

                default:
                    break;
            }
        }


        /// <summary>
        /// Inits the distance using a US feet / US inch / US inch16 value
        /// </summary>
        /// <param name="displayUnit">must be USFeetInch16</param>
        /// <param name="feet">US feet</param>
        /// <param name="inch">US inch</param>
        /// <param name="inch16">US inch 1 / 16</param>
        /// <param name="negativeZero">indicated feet or inch have negative sign</param>
        public void SetValue(DisplayUnit displayUnit, int feet, int inch, int inch16, bool negativeZero)
        {
            // feet is not range-checked here; only inch (0..11) and inch16 (0..15) are.
            if (displayUnit != DisplayUnit.USFeetInch16)
                throw new System.ArgumentOutOfRangeException("displayUnit", displayUnit.ToString());
            if (inch < MinInch || inch > MaxInch)
                throw new System.ArgumentOutOfRangeException ("inch", inch.ToString());
            if (inch16 < MinInch16 || inch16 > MaxInch16)
                throw new System.ArgumentOutOfRangeException ("inch16", inch16.ToString());

            this.feet = feet;
            this.inch = inch;
            this.inch16 = inch16;
            // A nonzero feet carries its own sign, so the flag is kept only when feet is 0.
            this.negativeZero = (feet == 0) && negativeZero;
            this.floatUnit = ValueUnit.USFeetDecimal;
            // The float value is rounded to 0.001 ft while the breakdown stays exact: 1 ft 0 in
            // 1/16 is 1.0052083 ft before rounding.
            this.floatValue = USFeet16_to_USFeet(feet, inch, inch16, negativeZero);
            this.isNull = false;
        }


        /// <summary>
        /// Inits the distance using a US feet / US inch / US inch16 value
        /// </summary>
        /// <param name="displayUnit">must be USInch16</param>
        /// <param name="inch">US inch</param>
        /// <param name="inch16">US inch 1 / 16</param>
        /// <param name="negativeZero">indicated inch have negative sign</param>
        public void SetValue(DisplayUnit displayUnit, int inch, int inch16, bool negativeZero)
        {
            if (displayUnit != DisplayUnit.USInch16)
                throw new System.ArgumentOutOfRangeException("displayUnit", displayUnit.ToString());
            if (inch < MinInch2 || inch > MaxInch2)
                throw new System.ArgumentOutOfRangeException("inch", inch.ToString());
            if (inch16 < MinInch16 || inch16 > MaxInch16)
                throw new System.ArgumentOutOfRangeException("inch16", inch16.ToString());

            // Total inches are split as feet = inch / 12 (truncated toward zero, so the sign stays
            // on feet) and inch = |inch| % 12. Example: -30 in gives feet -2 and inch 6, and
            // ToUSInch16 rebuilds -30 from these.
            this.feet = inch / 12; // dummy (feet - inch conversion should not take place)
            this.inch = Math.Abs (inch) % 12; // dummy
            this.inch16 = inch16;
            // Set when the feet part is 0 and the value is negative, so -5 in keeps its sign and
            // -0 in 5/16 stays distinct from +0 in 5/16.
            this.negativeZero = (this.feet == 0) && ((inch < 0) || (inch == 0 && negativeZero));
            this.floatUnit = ValueUnit.USFeetDecimal;
            this.floatValue = USInch16_to_UsFeet (inch, inch16, negativeZero);
            this.isNull = false;
        }


        /// <summary>
        /// Gets the distance as a Metre value
        /// </summary>
        /// <returns>Metre</returns>
        public double ToMetre()
        {
            if (this.isNull)
                throw new System.InvalidOperationException ("DistanceValue is Null");

            // Converts from the stored unit; Metre falls to default and is returned as is.
            switch (floatUnit)
            {
                case ValueUnit.IntFeetDecimal:
                    return IntFeet_to_Meter(this.floatValue);
                case ValueUnit.USFeetDecimal:
                    return USFeet_to_Meter(this.floatValue);
                default:
                    return this.floatValue;
            }
        }


        /// <summary>
        /// Gets the distance as a Metre value string
        /// </summary>
        /// <returns>Metre</returns>
        public string ToMetreString()
        {
            // Three decimals with the current culture's decimal separator; a null value gives "-"
            // instead of throwing.
            if (!this.isNull)
                return string.Format("{0:#0.000}", this.ToMetre());

            return "-";
        }
        public string ToMetreStringRaw()
        {
            // Raw variant: full precision from double.ToString, in the current culture.
            if (!this.isNull)
                return this.ToMetre().ToString();
            return "-";
        }


        /// <summary>
        /// Gets the distance as a Millimetre value
        /// </summary>
        /// <returns>Millimetre</returns>
        public double ToMillimetre()
        {
            // Throws through ToMetre when the value is null.
            return (MeterToMillimeterFactor * this.ToMetre());
        }


        /// <summary>
        /// Gets the distance as a Millimetre value string
        /// </summary>
        /// <returns>Millimetre</returns>
        public string ToMillimetreString()
        {
            if (!this.isNull)
                return string.Format("{0:#0.000}", this.ToMillimetre());

            return "-";
        }

        public string ToMillimetreStringRaw()
        {
            if (!this.isNull)
                return this.ToMillimetre().ToString();

            return "-";
        }

        /// <summary>
        /// Gets the distance as a Int Feet value
        /// </summary>
        /// <returns>Int Feet</returns>
        public double ToIntFeet()
        {
            if (this.isNull)
                throw new System.InvalidOperationException ("DistanceValue is Null");

            switch (this.floatUnit)
            {
                case ValueUnit.Metre:
                    return Meter_to_IntFeet(this.floatValue);
                case ValueUnit.USFeetDecimal:
                    return USFeet_to_IntFeet(this.floatValue);
                default:
                    return this.floatValue;
            }
        }



        /// <summary>
        /// Gets the distance as a Int Feet value string
        /// </summary>
        /// <returns>Int Feet</returns>
        public string ToIntFeetString()
        {
            if (!this.isNull)
                return string.Format("{0:#0.000}", this.ToIntFeet());

            return "-";
        }

        public string ToIntFeetStringRaw()
        {
            if (!this.isNull)
                return this.ToIntFeet().ToString();
            return "-";
        }


        /// <summary>
        /// Gets the distance as a US Feet / US Inch /  US inch16 value
        /// </summary>
        /// <param name="feet">feet</param>
        /// <param name="inch">inch</param>
        /// <param name="inch16">inch1 / 16</param>
        /// <param name="negativeZero">indicates if feet or inch are negative</param>
        public void ToUSFeetInch16(ref int feet, ref int inch, ref int inch16, ref bool negativeZero)
        {
            if (this.isNull)
                throw new System.InvalidOperationException ("DistanceValue is Null");

            // Returns the cached breakdown; for metre or int-feet input this is the US-feet value
            // rounded to 1/16 inch.
            feet = this.feet;
            inch = this.inch;
            inch16 = this.inch16;
            negativeZero = this.negativeZero;
        }

        /// <summary>
        /// Gets the distance as a US Feet / US Inch /  US inch16 value string
        /// </summary>
        public string ToUSFeetInch16String()
        {
            if (this.isNull)
                return "-";
			
            // Only a zero feet part needs an explicit minus, since a negative feet prints its own
            // sign. Parts are joined with "•".
            if ((this.feet == 0) && this.negativeZero)
                return "-" + feet.ToString() + "•" + inch.ToString() + "•" +inch16.ToString();
            else
                return feet.ToString() + "•" + inch.ToString() + "•" +inch16.ToString();
        }


        /// <summary>
        /// Gets the distance as a US Inch /  US inch16 value
        /// </summary>
        /// <param name="inch">inch</param>
        /// <param name="inch16">inch1 / 16</param>
        /// <param name="negativeZero">indicates if inch are negative</param>
        public void ToUSInch16(ref int inch, ref int inch16, ref bool negativeZero)
        {
            if (this.isNull)
                throw new System.InvalidOperationException ("DistanceValue is Null");

            // The sign comes from feet. Example: feet -2 and inch 6 give -30. A zero-feet negative
            // value keeps its sign only in negativeZero.
            inch = 12 * Math.Abs(feet) + this.inch;
            inch = (feet < 0) ? -inch : inch;
            inch16 = this.inch16; 
            negativeZero = this.negativeZero;
        }


        /// <summary>
        /// Gets the distance as a US Inch /  US inch16 value string
        /// </summary>
        public string ToUSInch16String()
        {
            if (this.isNull)
                return "-";

            if ((this.feet == 0) && this.negativeZero)
                return "-" + this.inch.ToString() + "•" + inch16.ToString();

            int inch = 12 * Math.Abs(feet) + this.inch; 
            inch = (feet < 0) ? -inch : inch;

            return inch.ToString() + "•" + inch16.ToString();
        }


		    /// <summary>
		    /// Gets the distance as a US Feet Decimal value
		    /// </summary>
		    /// <returns>US Feet Decimal</returns>
        public double ToUSFeet()
        {
            if (this.isNull)
                throw new System.InvalidOperationException ("DistanceValue is Null");

            switch (this.floatUnit)
            {
                case ValueUnit.Metre:
                    return Meter_to_USFeet(this.floatValue);
                case ValueUnit.IntFeetDecimal:
                    return IntFeet_to_USFeet(this.floatValue);
                default:
                    return this.floatValue;
            }
        }


		    /// <summary>
		    /// Gets the distance as a US Feet Decimal value string
		    /// </summary>
		    /// <returns>US Feet Decimal</returns>
        public string ToUSFeetString()
        {
            if (!this.isNull)
                return string.Format("{0:#0.000}", this.ToUSFeet());

            return "-";
        }

        public string ToUSFeetStringRaw()
        {
            if (!this.isNull)
                return this.ToUSFeet().ToString();

            return "-";
        }


		    /// <summary>
		    /// Gets the distance as a US Inch Decimal value
		    /// </summary>
		    /// <returns>US Inch Decimal</returns>
        public double ToUSInch()
        {
            // 12 × US feet; throws through ToUSFeet when the value is null.
            return (DistanceValue.UsFeetToUsInchFactor * this.ToUSFeet());
        }

        /// <summary>
        /// Gets the distance as a US Inch Decimal value string
        /// </summary>
        /// <returns>US Inch Decimal</returns>
        public string ToUSInchString()
        {
            if (!this.isNull)
                return string.Format("{0:#0.000}", this.ToUSInch());

            return "-";
        }


        public string ToUSInchStringRaw()
        {
            if (!this.isNull)
                return this.ToUSInch().ToString();

            return "-";
        }


        /// <summary>
        /// The sign comes from feet, or from negativeZero when feet is 0. The magnitude is rounded
        /// to a step of 0.001 ft and the sign is applied afterwards. Example: -0 ft 6 in 8/16 is
        /// 0.5416667 before rounding, then negated.
        /// </summary>
        public static double USFeet16_to_USFeet(int feet, int inch, int inch16, bool negativeZero)
        {
            if (inch < MinInch || inch > MaxInch)
                throw new System.ArgumentOutOfRangeException ("inch", inch.ToString());
            if (inch16 < MinInch16 || inch16 > MaxInch16)
                throw new System.ArgumentOutOfRangeException ("inch16", inch16.ToString());

            double sign = 1d;
            if ((feet < 0) || (feet == 0 && negativeZero))
                sign = -1d;

            // Math.Abs throws OverflowException for int.MinValue, and feet is not range-checked in
            // this method.
            feet = Math.Abs(feet);
            return ConstructionDataManager.Helper.Mathematics.RoundDouble(feet + Convert.ToDouble(inch) / DistanceValue.UsFeetToUsInchFactor + Convert.ToDouble(inch16) / (DistanceValue.UsFeetToUsInchFactor * 16), 0.001) * sign;
        }


        /// <summary>
        /// The sign comes from inch, or from negativeZero when inch is 0. Example: 30 in 8/16 is
        /// 2.5 + 0.0416667 = 2.5416667 ft before rounding.
        /// </summary>
        public static double USInch16_to_UsFeet(int inch, int inch16, bool negativeZero)
        {
            if (inch < MinInch2 || inch > MaxInch2)
                throw new System.ArgumentOutOfRangeException ("inch", inch.ToString ());
            if (inch16 < MinInch16 || inch16 > MaxInch16)
                throw new System.ArgumentOutOfRangeException ("inch16", inch16.ToString ());

            double sign = 1d;
            if ((inch < 0) || (inch == 0 && negativeZero))
                sign = -1d;

            inch = Math.Abs (inch);
            return ConstructionDataManager.Helper.Mathematics.RoundDouble (Convert.ToDouble (inch) / DistanceValue.UsFeetToUsInchFactor + Convert.ToDouble (inch16) / (DistanceValue.UsFeetToUsInchFactor * 16), 0.001) * sign;
        }


		 public static void USFeet_to_USFeet16(double decimalUSFeet, ref int feet, ref int inch, ref int inch16, ref bool negativeZero)
        {
            // Because of >=, both 0 and -0.0 count as positive. Any value below zero, even -0.3,
            // gets sign -1 and is then split as a magnitude.
            int feetSign = (decimalUSFeet >= 0d) ? 1 : -1;

            decimalUSFeet = Math.Abs(decimalUSFeet);
            feet = (int)decimalUSFeet;
            decimalUSFeet = decimalUSFeet - Convert.ToDouble(feet);

            double fInch = decimalUSFeet * DistanceValue.UsFeetToUsInchFactor;
            inch = (int)fInch;
            // The fraction is below 1, so 12 only arises when floating-point rounds a fraction
            // very close to 1.
            if (inch == 12)
            {
                inch = 0;
                feet = feet + 1;				
            }

            decimalUSFeet = decimalUSFeet - Convert.ToDouble(inch) / DistanceValue.UsFeetToUsInchFactor;
            // The subtraction can leave a tiny negative remainder; clamping keeps the sixteenth
            // count from going negative.
            if (decimalUSFeet < 0d)
                decimalUSFeet = 0d;

            // 192 sixteenths per foot. Math.Round uses banker's rounding here, so an exact half
            // goes to the even sixteenth.
            double fInch16 = decimalUSFeet * 192;
            fInch16 = Math.Round(fInch16, 0);
            inch16 = (int)fInch16;

            // Rounding up to a full inch carries into inch, then into feet. Example: 0.999 ft
            // splits as 0 ft 11 in, the remainder of 15.8 sixteenths rounds to 16, and the result
            // becomes 1 ft 0 in 0/16.
            if (inch16 == 16)
            {
                inch16 = 0;
                inch = inch + 1;
                if (inch == 12)
                {
                    inch = 0;
                    feet = feet + 1;
                }
            }
            // A zero feet part cannot show a minus through its own sign, so the flag carries it.
            // It is set after the carries, so -0.999 ft, which becomes -1 ft, does not keep it.
            negativeZero = (feet) == 0 && (feetSign < 0d);
            // Only feet takes the sign; inch and inch16 stay non-negative.
            feet = feet * feetSign;
        }


        public static double Meter_to_IntFeet(double meter)
        {
            return (meter * DistanceValue.MeterToIntFeetFactor);
        }


        public static double Meter_to_USFeet(double meter)
        {
            return (meter * (DistanceValue.MeterToUsFeetFactor1 / DistanceValue.MeterToUsFeetFactor2));
        }


        public static double Millimeter_to_Meter(double millimeter)
        {
            return (millimeter / DistanceValue.MeterToMillimeterFactor);
        }


        public static double IntFeet_to_Meter(double intFeet)
        {
            return (intFeet / DistanceValue.MeterToIntFeetFactor);
        }


        /// <summary>
        /// Goes through metres. 1000 int ft gives about 999.998 US ft, since the US survey foot is
        /// slightly longer.
        /// </summary>
        public static double IntFeet_to_USFeet(double intFeet)
        {
            return Meter_to_USFeet(IntFeet_to_Meter(intFeet));
        }


        public static double USFeet_to_Meter(double usFeet)
        {
            return (usFeet / (DistanceValue.MeterToUsFeetFactor1 / DistanceValue.MeterToUsFeetFactor2));
        }


        public static double USFeet_to_IntFeet(double usFeet)
        {
            return Meter_to_IntFeet(USFeet_to_Meter(usFeet));
        }


        public static double USInch_to_UsFeet(double usInch)
        {
            return (usInch / DistanceValue.UsFeetToUsInchFactor);
        }


        /// <summary>
        /// Bounds are inclusive; units not listed pass unchecked and return true.
        /// </summary>
        public static bool CheckRange(ValueUnit floatUnit, double floatValue)
        {
            switch (floatUnit)
            {
                case ValueUnit.Metre:
                    if (floatValue < DistanceValue.MinMetre || floatValue > DistanceValue.MaxMetre)
                        return false;
                    break;
                case ValueUnit.IntFeetDecimal:
                    if (floatValue < MinIntFeetDecimal || floatValue > MaxIntFeetDecimal)
                        return false;
                    break;
                case ValueUnit.USFeetDecimal:
                    if (floatValue < MinUsFeetDecimal || floatValue > MaxUsFeetDecimal)
                        return false;
                    break;
            }
            return true;
        }


        public static bool CheckRange(DisplayUnit floatUnit, double floatValue)
        {
            switch (floatUnit)
            {
                case DisplayUnit.Metre:
                    if (floatValue < DistanceValue.MinMetre || floatValue > DistanceValue.MaxMetre)
                        return false;
                    break;
                // The millimetre limits are the metre limits × 1000.
                case DisplayUnit.Millimetre:
                    if (floatValue < DistanceValue.MinMillimetre || floatValue > DistanceValue.MaxMillimetre)
                        return false;
                    break;
                case DisplayUnit.IntFeetDecimal:
                    if (floatValue < MinIntFeetDecimal || floatValue > MaxIntFeetDecimal)
                        return false;
                    break;
                case DisplayUnit.USFeetDecimal:
                    if (floatValue < MinUsFeetDecimal || floatValue > MaxUsFeetDecimal)
                        return false;
                    break;
                case DisplayUnit.USInchDecimal:
                    if (floatValue < MinUsInchDecimal || floatValue > MaxUsInchDecimal)
                        return false;
                    break;
            }
            return true;
        }


        /// <summary>
        /// Only the two sixteenth units are accepted; any other unit returns false. USInch16 holds
        /// the whole value in inch, so feet must be 0.
        /// </summary>
        public static bool CheckRange(DisplayUnit displayUnit, int feet, int inch, int inch16)
        {
            switch (displayUnit)
            {
                case DisplayUnit.USFeetInch16:
                case DisplayUnit.USInch16:
                    switch (displayUnit)
				    {
					    case DisplayUnit.USFeetInch16:
							    if (feet < MinFeet16 || feet > MaxFeet16)
								    return false;
							    if (inch < MinInch || inch > MaxInch)
								    return false;
							    if (inch16 < MinInch16 || inch16 > MaxInch16)
							      return false;
							    break;

					    case DisplayUnit.USInch16:
							    if (feet != 0)
							      return false;
							    if (inch < MinInch2 || inch > MaxInch2)
								    return false;
							    if (inch16 < MinInch16 || inch16 > MaxInch16)
							      return false;
						    break;
					    }
				    return true;
            }
            return false;
        }
    }
}
