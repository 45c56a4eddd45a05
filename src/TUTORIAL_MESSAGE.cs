/// <summary>
/// Messages are grouped by the comment headers, but values run on across groups, so MG1_01 is 5
/// after the five MP1 entries. Inserting into one group renumbers every later group.
/// </summary>
public enum TUTORIAL_MESSAGE{
//MP1
TM_MP1_01,
TM_MP1_02,
TM_MP1_03,
TM_MP1_04,
TM_MP1_05,
//MG1
TM_MG1_01,
TM_MG1_02,
TM_MG1_03,
TM_MG1_04,
//MG2
TM_MG2_01,
TM_MG2_02,
TM_MG2_03,
TM_MG2_04,
//MG3
TM_MG3_01,
TM_MG3_02,
TM_MG3_03,
TM_MG3_04,
TM_MG3_05,
TM_MG3_06,
TM_MG3_07,
TM_MG3_08,
//MG4
TM_MG4_01,
TM_MG4_02,
//MG5
TM_MG5_01,
TM_MG5_02,
TM_MG5_03,
TM_MG5_04,
//MG6
TM_MG6_01,
TM_MG6_02,
TM_MG6_03,
TM_MG6_04,
TM_MG6_05,
TM_MG6_06,
//MP2
TM_MP2_01,
TM_MP2_02,
//MP3
TM_MP3_01,
//MP4
TM_MP4_01,
TM_MP4_02,
TM_MP4_03,
TM_MP4_04,
TM_MP4_05,
TM_MP4_06,
TM_MP4_07,
//MS1
TM_MS1_01,
TM_MS1_02,
TM_MS1_03,

}
