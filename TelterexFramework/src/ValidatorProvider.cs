using System;
using System.Collections.Generic;

namespace Telterex.Framework
{
	/// <summary>
	/// A named set of validators and the results of their runs. RunTests evaluates every enabled
	/// validator against a sender; without SaveResults a run first drops the earlier results.
	/// ResultsChanged is raised after a run only while UpdateStatus is set, so batch runs on a
	/// worker thread leave the UI alone.
	/// </summary>
	public class ValidatorProvider
	{
		public ValidatorProvider()
		{
			UpdateStatus = true;
			Validators = new List<IValidator>();
			Results = new List<ValidationResult>();
		}

		public event EventHandler ResultsChanged;

		public string Name { get; set; }
		public bool UpdateStatus { get; set; }
		public bool SaveResults { get; set; }
		public List<IValidator> Validators { get; private set; }
		public List<ValidationResult> Results { get; private set; }

		public void Add( IValidator validator )
		{
			Validators.Add( validator );
		}

		/// <summary>Drops the results; the validators stay.</summary>
		public void Clear()
		{
			Results.Clear();
			RaiseResultsChanged();
		}

		public virtual void RunTests()
		{
			RunTests( null );
		}

		public void RunTests( object sender )
		{
			if ( !SaveResults )
				Results.Clear();
			foreach ( IValidator validator in Validators )
			{
				if ( !validator.Enabled )
					continue;
				try
				{
					validator.Evaluate( new Collector( this, validator, sender ) );
				}
				catch ( Exception e )
				{
					Results.Add( new ValidationResult( validator, sender, ValidationResultLevel.Error, validator.GetDisplayName() + " failed: " + e.Message, null ) );
				}
			}
			RaiseResultsChanged();
		}

		void RaiseResultsChanged()
		{
			if ( UpdateStatus )
				ResultsChanged?.Invoke( this, EventArgs.Empty );
		}

		class Collector : IValidationResults
		{
			readonly ValidatorProvider provider;
			readonly IValidator validator;

			public Collector( ValidatorProvider provider, IValidator validator, object sender )
			{
				this.provider = provider;
				this.validator = validator;
				Sender = sender;
			}

			public object Sender { get; private set; }

			public void AddFailure( ValidationResultLevel level, string message, object context )
			{
				provider.Results.Add( new ValidationResult( validator, Sender, level, message, context ) );
			}

			public void AddSuccess( string message, object context )
			{
				provider.Results.Add( new ValidationResult( validator, Sender, ValidationResultLevel.Info, message, context ) );
			}
		}
	}
}
