using System;

namespace Common
{
    /// <summary>
    /// Metrological formulas the parts share. Temperatures are in °C, densities in kg/m³.
    /// </summary>
    public static class Formulas
    {
        /// <summary>
        /// Relative error in percent of a measured value against its reference, e.g. 101 against
        /// 100 gives 1.0.
        /// </summary>
        public static double ErrorFromVolumes(double measured, double reference)
        {
            return 100.0 * (measured - reference) / reference;
        }

        /// <summary>
        /// The correction that gives the error [%] (as ErrorFromVolumes computes it) when it is
        /// added to the measured value: the reference is measured + correction, so
        /// correction = -error * measured / (100 + error).
        /// </summary>
        public static double CorrectionFromError(double measured, double error)
        {
            return -error * measured / (100.0 + error);
        }

        /// <summary>
        /// Density of air-free distilled water at the temperature, by the formula of Tanaka et al.
        /// (Metrologia 38, 2001): 998.2067 kg/m³ at 20 °C.
        /// </summary>
        public static double DistilledWaterDensityFromTemp(double temp)
        {
            const double a1 = -3.983035, a2 = 301.797, a3 = 522528.9, a4 = 69.34881, a5 = 999.974950;
            return a5 * (1.0 - (temp + a1) * (temp + a1) * (temp + a2) / (a3 * (temp + a4)));
        }

        /// <summary>
        /// Ratio of the density of the bench's water sample to that of distilled water at the
        /// sample's temperature; the bench water's density at another temperature is the
        /// distilled water's density there times this ratio.
        /// </summary>
        public static double DensityCorrection(double sampleDensity, double sampleTemp)
        {
            return sampleDensity / DistilledWaterDensityFromTemp(sampleTemp);
        }

        /// <summary>Density of the bench's water sample in kg/m³ (GlobalData.SampleDensity).</summary>
        public static double RealDensity()
        {
            return GlobalData.SampleDensity;
        }

        /// <summary>Temperature in °C at which the sample density was measured.</summary>
        public static double AtTemperature()
        {
            return GlobalData.SampleTemp;
        }

        /// <summary>Air buoyancy correction factor of the scales.</summary>
        public static double Buoyancy()
        {
            return GlobalData.Buoyancy;
        }

        /// <summary>
        /// Density in kg/m³ of the bench's water at the temperature (°C) and the gauge pressure
        /// (bar): distilled water's density there, times the sample's ratio to distilled water
        /// (DensityCorrection; 1 while no sample density is set), times the compressibility
        /// factor of Tanaka et al. for the pressure above the atmosphere.
        /// </summary>
        public static double WaterDensityFromTempPress(double temp, double press)
        {
            double ratio = RealDensity() > 0.0 ? DensityCorrection(RealDensity(), AtTemperature()) : 1.0;
            double dp = press * 1.0e5; // Pa above the atmosphere
            double compressibility = 1.0 + (50.74e-11 - 0.326e-11 * temp + 0.00416e-11 * temp * temp) * dp;
            return DistilledWaterDensityFromTemp(temp) * ratio * compressibility;
        }

        /// <summary>
        /// Heat coefficient k of water (EN 1434-1) in J/(m³·K): the heat given off per m³ of
        /// water and per kelvin between the flow (warm) and the return (cold) temperature, at the
        /// pressure in bar. The m³ is taken at the temperature of the pipe where the volume is
        /// measured: the warm one when flowAtHiTempPipe, else the cold one. Energy in J is then
        /// volume in m³ times (tempWarm - tempCold) times k. Enthalpy and specific volume come
        /// from IAPWS-IF97, region 1 (liquid water).
        /// </summary>
        public static double HeatCoefficientWater(double pressureBar, double tempWarm, double tempCold, bool flowAtHiTempPipe)
        {
            double pMPa = 0.1 * pressureBar;
            // Equal temperatures: the limit, taken over a small interval around them.
            if (Math.Abs(tempWarm - tempCold) < 0.001)
            {
                tempWarm += 0.005;
                tempCold -= 0.005;
            }
            double vWarm, hWarm, vCold, hCold;
            WaterIF97Region1(pMPa, tempWarm + 273.15, out vWarm, out hWarm);
            WaterIF97Region1(pMPa, tempCold + 273.15, out vCold, out hCold);
            double v = flowAtHiTempPipe ? vWarm : vCold;
            // kJ/kg divided by m³/kg and K gives kJ/(m³·K).
            return 1000.0 * (hWarm - hCold) / (v * (tempWarm - tempCold));
        }

        static readonly int[] if97I = { 0, 0, 0, 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 1, 2, 2, 2, 2, 2, 3, 3, 3, 4, 4, 4, 5, 8, 8, 21, 23, 29, 30, 31, 32 };
        static readonly int[] if97J = { -2, -1, 0, 1, 2, 3, 4, 5, -9, -7, -1, 0, 1, 3, -3, 0, 1, 3, 17, -4, 0, 6, -5, -2, 10, -8, -11, -6, -29, -31, -38, -39, -40, -41 };
        static readonly double[] if97N =
        {
            0.14632971213167, -0.84548187169114, -0.37563603672040e1, 0.33855169168385e1,
            -0.95791963387872, 0.15772038513228, -0.16616417199501e-1, 0.81214629983568e-3,
            0.28319080123804e-3, -0.60706301565874e-3, -0.18990068218419e-1, -0.32529748770505e-1,
            -0.21841717175414e-1, -0.52838357969930e-4, -0.47184321073267e-3, -0.30001780793026e-3,
            0.47661393906987e-4, -0.44141845330846e-5, -0.72694996297594e-15, -0.31679644845054e-4,
            -0.28270797985312e-5, -0.85205128120103e-9, -0.22425281908000e-5, -0.65171222895601e-6,
            -0.14341729937924e-12, -0.40516996860117e-6, -0.12734301741641e-8, -0.17424871230634e-9,
            -0.68762131295531e-18, 0.14478307828521e-19, 0.26335781662795e-22, -0.11947622640071e-22,
            0.18228094581404e-23, -0.93537087292458e-25
        };

        /// <summary>
        /// Specific volume (m³/kg) and specific enthalpy (kJ/kg) of liquid water at p (MPa) and
        /// T (K), IAPWS-IF97 region 1: e.g. 3 MPa, 300 K gives 0.00100215168 m³/kg and
        /// 115.331273 kJ/kg.
        /// </summary>
        static void WaterIF97Region1(double pMPa, double tK, out double v, out double h)
        {
            const double R = 0.461526; // kJ/(kg·K)
            double pi = pMPa / 16.53, tau = 1386.0 / tK;
            double gammaPi = 0.0, gammaTau = 0.0;
            for (int i = 0; i < if97N.Length; i++)
            {
                gammaPi -= if97N[i] * if97I[i] * Math.Pow(7.1 - pi, if97I[i] - 1) * Math.Pow(tau - 1.222, if97J[i]);
                gammaTau += if97N[i] * Math.Pow(7.1 - pi, if97I[i]) * if97J[i] * Math.Pow(tau - 1.222, if97J[i] - 1);
            }
            v = R * tK / (pMPa * 1000.0) * pi * gammaPi;
            h = R * tK * tau * gammaTau;
        }

        /// <summary>
        /// Temperature (°C) of a platinum resistance thermometer from its resistance by the older
        /// (IPTS-68 / "ITS-27" style) Callendar equation R = R0·(1 + A·t + B·t²), solved for t;
        /// e.g. a Pt100 (R0 = 100, A = 3.9083e-3, B = -5.775e-7) at 138.5055 Ω gives 100 °C.
        /// </summary>
        public static double PlatinumResistanceTM_ITS27_R2T(double resistance, double r0, double a, double b)
        {
            double q = 1.0 - resistance / r0;
            if (b == 0.0)
                return -q / a;
            return (-a + Math.Sqrt(a * a - 4.0 * b * q)) / (2.0 * b);
        }

        /// <summary>
        /// Temperature (°C) of a platinum resistance thermometer by ITS-90 (range 0.01 °C up to
        /// the aluminium point): W = R / R(0.01 °C), the deviation function
        /// W - Wr = a7·(W-1) + b7·(W-1)² + c7·(W-1)³ gives the reference ratio Wr, and the
        /// reference function's inverse t = D0 + Σ Di·((Wr - 2.64) / 1.64)^i gives t; W = 1 gives
        /// 0.01 °C.
        /// </summary>
        public static double PlatinumResistanceTM_ITS90_R2T(double resistance, double r001C, double a7, double b7, double c7)
        {
            double w = resistance / r001C;
            double w1 = w - 1.0;
            double wr = w - (a7 * w1 + b7 * w1 * w1 + c7 * w1 * w1 * w1);
            double x = (wr - 2.64) / 1.64;
            double t = its90D[0];
            double xi = 1.0;
            for (int i = 1; i < its90D.Length; i++)
            {
                xi *= x;
                t += its90D[i] * xi;
            }
            return t;
        }

        /// <summary>
        /// Coefficients D0..D9 of the ITS-90 inverse reference function for 0.01 °C to 961.78 °C.
        /// </summary>
        static readonly double[] its90D =
        {
            439.932854, 472.418020, 37.684494, 7.472018, 2.920828,
            0.005184, -0.963864, -0.188732, 0.191203, 0.049025
        };
    }
}
