/*
 * Writes randomly filled brick-layout grids to CSV files, one file for each pass of the outer loop
 * in RenderCSV. Each cell is a special entry, a brick written as "type.health", or an empty cell.
 * rowData collects one file's rows and is cleared once that file is written. currentFileCount goes
 * up before each file and is never reset, so getPath names later calls' files with higher numbers.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using Random = UnityEngine.Random;

public class CSVRender : MonoBehaviour
{
    /// <summary>
    /// Number of files written by one call to RenderCSV.
    /// </summary>
    public int maxFile;
    public int currentFileCount;

    public int maxRow;
    public int maxCollumn;

    /// <summary>
    /// Must hold at least six entries, because RenderCSV reads indexes 0 and 2 to 5.
    /// </summary>
    public string[] bricksType;
    public int minBrickHealth;
    public int maxBrickHealth;
    public string[] itemsType;

    /// <summary>
    /// Holds the rows of the file being built and is emptied after each file.
    /// </summary>
    private List<string[]> rowData = new List<string[]>();

    /// <summary>
    /// Special cells choose one of these ids with equal chance and are written as "id.1", for
    /// example "22.1".
    /// </summary>
    private int[] specialIdClassic = new int[] {20, 22, 23, 25};
    
    //File name  
    public string fileName;

    public void RenderCSV()
    {
        for (int fileCounter = 0; fileCounter < maxFile; fileCounter++)
        {
            currentFileCount++;
            for (int rowCounter = 0; rowCounter < maxRow; rowCounter++)
            {
                string[] rowDataTemp = new string[maxCollumn];
                for (int j = 0; j < maxCollumn; j++)
                {
                    // The int overload returns 0 to 99, so the thresholds below give 12% special
                    // cells (0 to 11), 63% bricks (12 to 74) and 25% empty cells (75 to 99).
                    float cellRoll = Random.Range(0, 100);
                    if (cellRoll < 11.9)
                    {
                        int specialId = specialIdClassic[Random.Range(0, specialIdClassic.Length)];
                        rowDataTemp[j] = specialId + ".1";
                    }
                    else if (cellRoll < 75)
                    {
                        // The int overload excludes its upper bound, so with minBrickHealth 1 and
                        // maxBrickHealth 10 the health is 1 to 9.
                        int brickHealth = Random.Range(minBrickHealth, maxBrickHealth);

                        int typeRoll = Random.Range(0, 100);

                        // The type roll splits into 74% for index 0, 5% for index 2, 6% for index
                        // 3, 7% for index 4 and 8% for index 5.
                        if (typeRoll < 74)
                        {
                            rowDataTemp[j] = bricksType[0] + "." + brickHealth;
                        }
                        else if (typeRoll < 79)
                        {
                            rowDataTemp[j] = bricksType[2] + "." + brickHealth;
                        }
                        else if (typeRoll < 85)
                        {
                            rowDataTemp[j] = bricksType[3] + "." + brickHealth;
                        }
                        else if (typeRoll < 92)
                        {
                            rowDataTemp[j] = bricksType[4] + "." + brickHealth;
                        }
                        else if (typeRoll < 100)
                        {
                            rowDataTemp[j] = bricksType[5] + "." + brickHealth;
                        }
                    }
                    else
                    {
                        // An empty cell still writes its delimiter, so every row has maxCollumn
                        // fields.
                        rowDataTemp[j] = string.Empty;
                    }
                }

                rowData.Add(rowDataTemp);
            }

            string[][] output = new string[rowData.Count][];
            for (int i = 0; i < output.GetLength(0); i++)
            {
                output[i] = rowData[i];
            }

            int length = output.GetLength(0);
            string delimiter = ",";

            StringBuilder sb = new StringBuilder();

            for (int index = 0; index < length; index++)
                sb.AppendLine(string.Join(delimiter, output[index]));
            // Each file is named after fileName and currentFileCount, so none overwrites another.
            string filePath = getPath();

            StreamWriter outStream = File.CreateText(filePath);
            // AppendLine already ends each row, so WriteLine leaves a blank line at the end of the
            // file.
            outStream.WriteLine(sb);
            outStream.Close();
            // Without this Clear, the next file would also contain every row from earlier files.
            rowData.Clear();
        }
    }

    private string getPath()
    {
        // For example, fileName "level" with count 3 gives "level3.csv" under the app's persistent
        // data folder.
        return Application.persistentDataPath + "/" + fileName + currentFileCount + ".csv";
    }

    public void ScaleInput(float valueScale)
    {
        transform.localScale = new Vector3(valueScale, valueScale, valueScale);
    }
}
