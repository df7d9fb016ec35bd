/// <summary>
/// One row of the level table; fields match the XML child order.
/// </summary>
public class LevelType
{
    //If you wish to have other variables then declare it here 
    public int level_no;
    public int level_completion_time;
    public int missing_pieces;
    public string image_path;
    public string specific_sound_name;
    public string specific_vfx_name;
}
