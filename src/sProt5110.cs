using System.Collections.Generic;

// The skills from the server (cmd 5110).
public class sProt5110
{
	public List<sProt5110SkillItem> _skillList = new List<sProt5110SkillItem>();
}
