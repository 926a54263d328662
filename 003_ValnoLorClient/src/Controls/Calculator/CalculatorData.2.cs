/*
 * Holds the inputs and results of one stake calculation as plain settable values: a total stake
 * and its rounded form, an auto-adjust flag, a max mode and four arrays. It does no arithmetic and
 * no checks, so matching array lengths and consistent values are up to callers.
 */
using DevExpress.XtraEditors;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Client.Controls.Calculator
{
	public class CalculatorData
	{
		private decimal totalStake;

		private decimal totalStakeRounded;

		private bool autoAdjustStakes;

		private ArbBetTypeEnum maxMode;

		private decimal[] rounding;

		private decimal[] stake;

		private decimal[] liability;

		private bool[] maximized;

		public decimal TotalStake
		{
			get
			{
				return this.totalStake;
			}
			set
			{
				this.totalStake = value;
			}
		}

		public decimal TotalStakeRounded
		{
			get
			{
				return this.totalStakeRounded;
			}
			set
			{
				this.totalStakeRounded = value;
			}
		}

		public bool AutoAdjustStakes
		{
			get
			{
				return this.autoAdjustStakes;
			}
			set
			{
				this.autoAdjustStakes = value;
			}
		}

		public ArbBetTypeEnum MaxMode
		{
			get
			{
				return this.maxMode;
			}
			set
			{
				this.maxMode = value;
			}
		}

		/// <summary>
		/// Returns the stored array itself, so callers writing into it change this object's data.
		/// </summary>
		public decimal[] Rounding
		{
			get
			{
				return this.rounding;
			}
			set
			{
				this.rounding = value;
			}
		}

		public decimal[] Stake
		{
			get
			{
				return this.stake;
			}
			set
			{
				this.stake = value;
			}
		}

		public decimal[] Liability
		{
			get
			{
				return this.liability;
			}
			set
			{
				this.liability = value;
			}
		}

		public bool[] Maximized
		{
			get
			{
				return this.maximized;
			}
			set
			{
				this.maximized = value;
			}
		}

		/// <summary>
		/// Assigns nothing: arrays stay null, numbers zero and flags false until set.
		/// </summary>
		public CalculatorData()
		{
		}
	}
}
