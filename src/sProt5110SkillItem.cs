// A skill (cmd 5110): its image, its way (an enumKeyType) and its cool-down in key frames.
public class sProt5110SkillItem
{
	public int _skillId;
	public int _skillImageId;
	public int _skillWay;
	public int _skillCD;
}
