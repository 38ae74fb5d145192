namespace Taldaza.Data
{
	/// <summary> 
	/// If a parameter has a ParameterDirection of Output or InputOutput, 
	/// then the value of the parameter must be read from the Value 
	/// property of the parameter after closing the IDataReader or 
	/// executing the stored procedure.
	/// </summary> 
	public enum ParameterDirection
	{
		Input = 1,
		Output = 2,
		InputOutput = 3,
		ReturnValue = 6
	}
}
