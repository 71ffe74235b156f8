/*
 * Decimates sampled data by an integer ratio with windowed-sinc low-pass FIR filters, splitting
 * ratios above 20 into two stages. Configure picks each stage's ratio and coefficients from the
 * ratio and tap tables. Process runs the input through the enabled stages with FIRDecimate and
 * trims the result. NeededSamples repeats Configure's split to work out how many input samples a
 * given output count needs. GenerateFIRCoefficients builds the coefficients and also covers
 * high-pass, band-pass and band-stop shapes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms.DataVisualization.Charting;

namespace PelriRel
{
	class FIRDecimator
	{
		/// <summary>
		/// Largest ratio a single stage takes. Above it, stage one runs at this ratio and stage two
		/// takes the quotient.
		/// </summary>
		private static int theSplitRatio = 20;
		/// <summary>
		/// A ratio maps to the index of the first step not below it, so 30 maps to index 5 (40),
		/// and anything above 400 maps to -1.
		/// </summary>
		private static int[] theRatioMap = new int[] { 1, 2, 5, 10, 20, 40, 80, 200, 400 };
		//秘伝のテーブル
		private static int[] theSupportedTapCounts = new int[] { 0, 201, 301, 501, 1001, 201, 301, 501, 1001, 2001 };

		public FIRDecimator(int aDecimationRatio) { Configure(aDecimationRatio); }
		/// <summary>
		/// Tap count at the ratio's step index. A ratio above 400 gives index -1 and throws.
		/// </summary>
		public static int GetTapCount(int aRatio) { return theSupportedTapCounts[GetDecimationRatioIndex(aRatio)]; }
		/// <summary>
		/// Low-pass with its cutoff at 1/aRatio, where 1.0 is the top of the band; a ratio of 20
		/// gives 0.05.
		/// </summary>
		public double[] GetCoefficients(int aRatio, int aTapCount) { return GenerateFIRCoefficients(aTapCount, 0, 1.0 / aRatio); }
		private int theRatioIndex;
		private int theRatio1;
		private int theRatio2;
		private bool theEnable1;
		private bool theEnable2;

		private double[] theCoefficients1;
		private double[] theCoefficients2;

		public static int GetDecimationRatioIndex(int aRatio)
		{
			for (int i = 0; i < theRatioMap.Length; i++)
			{
				if (aRatio <= theRatioMap[i])
				{
					return i;
				}
			}
			return -1;
		}

		public void Configure(int aDecimationRatio)
		{
			int lHi = theSplitRatio;
			int lLo = aDecimationRatio;
			theRatioIndex = GetDecimationRatioIndex(lLo);

			// Example: a ratio of 200 runs as stage one at 20 and stage two at 200 / 20 = 10.
			// Stage two's filter length comes from the full ratio's index. Integer division drops
			// any remainder, so 50 runs as 20 × 2, and 21 to 39 run as stage one alone.
			if (lLo > lHi)
			{
				theRatio1 = lHi;
				theEnable1 = true;
				theRatio2 = lLo / lHi;
				theEnable2 = theRatio2 > 1;

				// Stage one uses the split ratio's own tap count, 1001 at index 4.
				theCoefficients1 = GetCoefficients(theRatio1, theSupportedTapCounts[GetDecimationRatioIndex(lHi)]);
				theCoefficients2 = GetCoefficients(theRatio2, theSupportedTapCounts[theRatioIndex]);
			}
			else if (lLo > 1)
			{
				theRatio1 = lLo;
				theEnable1 = true;
				theRatio2 = -1;
				theEnable2 = false;

				theCoefficients1 = GetCoefficients(theRatio1, theSupportedTapCounts[theRatioIndex]);
				theCoefficients2 = null;
			}
			else
			{
				// Ratios of 1 or less leave the input unfiltered; the coefficient arrays keep
				// whatever an earlier Configure set.
				theEnable1 = false;
				theRatio1 = -1;
				theEnable2 = false;
				theRatio2 = -1;
			}
		}

		public static int HigherPowerOfTwo(double value)
		{
			// Truncates the base-2 logarithm and returns the next power up: 1000 gives n = 9 and
			// returns 1024.
			int n = (int)(Math.Log10(value) / Math.Log10(2));
			return 1 << (n + 1);
		}

		/// <summary>
		/// Works backwards from the output, since each stage needs its ratio times its output count
		/// plus its tap count. For a ratio of 200 and 100 outputs, stage two needs 100 × 10 + 501 =
		/// 1501 and stage one needs 1501 × 20 + 1001 = 31021. A ratio of 1 or less returns
		/// aFinalSamples unchanged.
		/// </summary>
		public static int NeededSamples(int aDecimationRatio, int aFinalSamples)
		{
			int lHi = theSplitRatio;
			int lLo = aDecimationRatio;
			int lRatio1 = 0;
			int lCount1 = 0;
			bool lEnable1 = false;
			int lRatio2 = 0;
			int lCount2 = 0;
			bool lEnable2 = false;

			int lRatioIndex = GetDecimationRatioIndex(lLo);
			if (lLo > lHi)
			{
				lRatio1 = lHi;
				lEnable1 = true;
				lRatio2 = lLo / lHi;
				lEnable2 = lRatio2 > 1;

				lCount1 = theSupportedTapCounts[GetDecimationRatioIndex(lHi)];
				lCount2 = theSupportedTapCounts[lRatioIndex];
			}
			else if (lLo > 1)
			{
				lRatio1 = lLo;
				lEnable1 = true;
				lCount1 = theSupportedTapCounts[lRatioIndex];
			}
			else
			{
				lRatio1 = 1;
				lEnable1 = true;
			}

			return ((aFinalSamples * (lEnable2 ? lRatio2 : 1) + (lEnable2 ? lCount2 : 0)) * (lEnable1 ? lRatio1 : 1) + (lEnable1 ? lCount1 : 0));
		}


		/// <summary>
		/// Produces no output until tapCount samples have arrived. After that it emits one sum
		/// every aDecimationFactor inputs, so the first output appears at input index tapCount +
		/// aDecimationFactor - 2.
		/// </summary>
		public static double[] FIRDecimate(double[] aInput, double[] aCoefficients, int aDecimationFactor)
		{
			int tapCount = aCoefficients.Length;
			double[] sampleBuffer = new double[tapCount];
			List<double> outputBuffer = new List<double>();
			int sampleIndex = 0;
			bool sampleBufferIsFull = false;
			double result = 0;
			int decimateCounter = 0;

			for (int i = 0; i < aInput.Length; i++)
			{
				sampleBuffer[sampleIndex++] = aInput[i];

				// sampleBuffer is a ring. Once sampleIndex wraps to 0, it always points at the
				// oldest sample.
				if (sampleIndex == tapCount)
				{
					sampleBufferIsFull = true;
					sampleIndex = 0;
				}

				if (sampleBufferIsFull)
				{
					if (++decimateCounter == aDecimationFactor)
					{
						// The sum walks the ring from sampleIndex, oldest to newest, so
						// coefficient 0 meets the oldest sample.
						result = 0;
						//FIRフィルター
						for (int cpcIndex = 0, sbIndex = sampleIndex; cpcIndex < tapCount; cpcIndex++)
						{
							if (sbIndex == tapCount)
							{
								sbIndex = 0;
							}

							result += aCoefficients[cpcIndex] * sampleBuffer[sbIndex];
							sbIndex++;
						}

						// N inputs give floor((N − tapCount + 1) / factor) outputs. 31021 inputs
						// through 1001 taps at 20 give 1501, and those through 501 taps at 10 give
						// 100.
						outputBuffer.Add(result);
						decimateCounter = 0;
					}
				}
			}

			double[] output = new double[outputBuffer.Count];
			for (int j = 0; j < outputBuffer.Count; j++)
			{
				output[j] = outputBuffer[j];
			}

			return output;
		}

		/// <summary>
		/// Keeps the first newSize values; throws if data is shorter.
		/// </summary>
		public double[] Shrink(double[] data, int newSize)
		{
			double[] tmp = new double[newSize];
			for (int i = 0; i < newSize; i++)
			{
				tmp[i] = data[i];
			}
			return tmp;
		}

		/// <summary>
		/// Runs the enabled stages in order; with both stages off the values pass through
		/// unchanged.
		/// </summary>
		public double[] Process(DataPointCollection aInput, int aNeeded)
		{
			double[] input = GraphUtil.Copy(aInput);

			if (theEnable1)
			{
				input = FIRDecimate(input, theCoefficients1, theRatio1);
			}
			if (theEnable2)
			{
				input = FIRDecimate(input, theCoefficients2, theRatio2);
			}

			// An aNeeded of 0 keeps every output.
			if (aNeeded != 0)
			{
				input = Shrink(input, aNeeded);
			}
			return input;
		}

		/// <summary>
		/// Windowed-sinc design of odd length with a Hamming window. aLeft and aRight are band
		/// edges where 1.0 is the top of the band, and the pair picks the shape: low-pass for (0,
		/// below 1), high-pass for (above 0, 1), band-pass when left is less than right, and
		/// band-stop when left is greater than right. Any other pair, such as equal edges, returns
		/// null.
		/// </summary>
		public static double[] GenerateFIRCoefficients(int aLen, double aLeft, double aRight)
		{
			double leftFreq = aLeft;
			double rightFreq = aRight;
			double omegaFactor;
			double cosineFactor;
			double[] coeff;
			double PI = Math.PI;

			int len = aLen;
			if ((aLen % 2) == 0)
			{
				//tap数を常に奇数にする
				++len;
			}
			int halfLen = (len - 1) / 2;

			coeff = new double[len];

			if ((leftFreq == 0.0) && (rightFreq < 1.0))
			{
				//LPF　ノーマルの場合
				coeff[halfLen] = rightFreq;

				for (int n = 1; n <= halfLen; ++n)
				{
					omegaFactor = PI * n;
					coeff[halfLen + n] = Math.Sin(rightFreq * omegaFactor) / (omegaFactor);
					coeff[halfLen - n] = coeff[halfLen + n];
				}

				// Applies the Hamming window across len points, then divides by the coefficient
				// sum so the gain at zero frequency is 1.
				omegaFactor = 2.0 * PI / (len - 1);

				double sum = 0.0;

				for (int n = 0; n < len; ++n)
				{
					//窓関数(ハミング窓)
					coeff[n] *= 0.54 - 0.46 * Math.Cos(omegaFactor * n);
					sum += coeff[n];
				}

				for (int n = 0; n < len; ++n)
				{
					//ゲイン調整
					coeff[n] /= Math.Abs(sum);
				}
				return coeff;
			}
			else if ((leftFreq > 0.0) && (rightFreq == 1.0))
			{
				//HPF　ノーマルの場合
				coeff[halfLen] = leftFreq;

				//インパルス応答(sin)
				for (int n = 1; n <= halfLen; ++n)
				{
					omegaFactor = PI * n;
					coeff[halfLen + n] = Math.Sin(leftFreq * omegaFactor) / (omegaFactor);
					coeff[halfLen - n] = coeff[halfLen + n];
				}

				omegaFactor = 2.0 * PI / (len - 1);
				double sum = 0.0;

				// Starts from a low-pass at leftFreq; negating it and adding 1 at the centre tap
				// turns it into a high-pass. The alternating-sign sum is the response at the top
				// of the band and serves as the gain reference.
				for (int n = 0; n < len; ++n)
				{
					//窓関数(ハミング窓)
					coeff[n] *= -(0.54 - 0.46 * Math.Cos(omegaFactor * n));
					if ((n % 2) == 0)
					{
						sum += coeff[n];
					}
					else
					{
						sum -= coeff[n];
					}
				}
				//スペクトル反転
				coeff[halfLen] += 1.0;
				sum += 1.0;

				for (int n = 0; n < len; ++n)
				{
					//ゲイン調整
					coeff[n] /= Math.Abs(sum);
				}
				return coeff;
			}
			else if ((leftFreq > 0.0) && (rightFreq < 1.0) && (leftFreq < rightFreq))
			{
				//バンドパスフィルタ
				coeff[halfLen] = rightFreq - leftFreq;

				//インパルス応答(sin)
				for (int n = 1; n <= halfLen; ++n)
				{
					omegaFactor = PI * n;
					coeff[halfLen + n] = 2.0 * Math.Sin((rightFreq - leftFreq) / 2.0 * omegaFactor)
						* Math.Cos((rightFreq + leftFreq) / 2.0 * omegaFactor) / omegaFactor;
					coeff[halfLen - n] = coeff[halfLen + n];
				}

				omegaFactor = 2.0 * PI / (len - 1);
				double sum = 0.0;

				for (int n = 0; n < len; ++n)
				{
					//窓関数(ハミング窓)
					coeff[n] *= (0.54 - 0.46 * Math.Cos(omegaFactor * n));
					sum += coeff[n];
				}
				return coeff;
			}
			else if ((leftFreq > 0.0) && (rightFreq < 1.0) && (leftFreq > rightFreq))
			{
				//バンドストップフィルタ
				coeff[halfLen] = leftFreq - rightFreq;

				//インパルス応答(sin)
				for (int n = 1; n <= halfLen; ++n)
				{
					omegaFactor = PI * n;
					coeff[halfLen + n] = 2.0 * Math.Sin((leftFreq - rightFreq) / 2.0 * omegaFactor)
						* Math.Cos((rightFreq + leftFreq) / 2.0 * omegaFactor) / omegaFactor;
					coeff[halfLen - n] = coeff[halfLen + n];
				}

				omegaFactor = 2.0 * PI / (len - 1);
				double sum = 0.0;

				// Negating the windowed band-pass and adding 1 at the centre tap turns it into the
				// matching band-stop.
				for (int n = 0; n < len; ++n)
				{
					//窓関数(ハミング窓)
					coeff[n] *= -(0.54 - 0.46 * Math.Cos(omegaFactor * n));
					sum += coeff[n];
				}
				//スペクトル反転
				coeff[halfLen] += 1.0;
				sum += 1.0;

				for (int n = 0; n < len; ++n)
				{
					//ゲイン調整
					coeff[n] /= Math.Abs(sum);
				}
				return coeff;
			}
			return null;
		}
	}
}
