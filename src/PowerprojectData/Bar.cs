/*
 * Bar data objects: a Name and Plot_No on top of BusinessObject's identity fields.
 */
namespace PowerprojectData;

public abstract class BarBase : BusinessObject
{
    public string Name { get; set; } = null!;
    public string Plot_No { get; set; } = null!;
}

public class Bar : BarBase
{

}
