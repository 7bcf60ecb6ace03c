/*
 * Maps console names onto program state. getVariable formats values from DrawHandler and
 * AnimationHandler as text, setVariable parses text into them, and ExecuteFunction runs named
 * commands on their argument strings. Each name is matched by an exact string comparison, so
 * callers pass lowercase names, as ConsoleTranslator does. The three lists at the end are the text
 * that help prints; the matching code in this class does not read them, so a new name has to be
 * added in both places.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Pixelz
{
    class Database
    {
        /// <summary>
        /// Pairs are written as "x,y", so a 64 by 32 picture gives "64,32". An unknown name returns
        /// the fixed text that Execute checks for.
        /// </summary>
        public static string getVariable(string name)
        {
            if (name == "picturesize") return DrawHandler.Width + "," + DrawHandler.Height;
            if (name == "cellsize") return DrawHandler.cellWidth + "," + DrawHandler.cellHeight;
            if (name == "cellsaccross") return DrawHandler.CellsAccross+"";
            if (name == "cellsdown") return DrawHandler.CellsDown+"";
            if (name == "cellcurrent") return AnimationHandler.cellCurrent.X + "," + AnimationHandler.cellCurrent.Y;
            if (name == "cellstart") return AnimationHandler.startPos.X + "," + AnimationHandler.startPos.Y;
            if (name == "cellend") return AnimationHandler.endPos.X + "," + AnimationHandler.endPos.Y;
            if (name == "historycount") return DrawHandler.historyPoints.Count+"";
            if (name == "framedelay") return AnimationHandler.frameDelay + "";
            // Concatenating with "" turns the tool value into text through its ToString.
            if (name == "tool") return "" + DrawHandler.tool;

            return "THEREISNOVARIABLE";
        }
        /// <summary>
        /// Returns true when the name is known and the value is accepted. A rejected tool or
        /// noiseamount value writes its own error before returning false. A rejected showgrid or
        /// replacecolor value falls through to the final false with no message here.
        /// </summary>
        public static bool setVariable(string name, string value)
        {
            if (name == "tool")
            {
                // Word aliases are compared after lowercasing the value, and the digits 1 to 6 are
                // alternatives, so "3" and "Box" both select Tools.Rectangle.
                if (value.ToLower() == "pencil" || value=="1") DrawHandler.tool = Tools.Pencil;
                else if (value.ToLower() == "paint bucket" || value.ToLower() == "bucket" || value.ToLower() == "fill" || value == "2") DrawHandler.tool = Tools.PaintBucket;
                else if (value.ToLower() == "rectangle" || value.ToLower() == "box" || value == "3") DrawHandler.tool = Tools.Rectangle;
                else if (value.ToLower() == "circle" || value == "4") DrawHandler.tool = Tools.Circle;
                else if (value.ToLower() == "line" || value == "5") DrawHandler.tool = Tools.Line;
                else if (value.ToLower() == "selection" || value == "6") DrawHandler.tool = Tools.Selection;
                else
                {
                    Console.Write("tool can be set to: pencil, paint bucket, rectangle, circle, line, selection", CInType.Error);
                    return false;
                }
                return true;
            }
            
            if(name == "framedelay")
            {
                AnimationHandler.frameDelay = int.Parse(value);
                return true;
            }

            // Both names set the same flag. "1" and "0" are accepted, as are "true" and "false" in
            // any letter case.
            if(name == "showgrid" || name == "drawgrid")
            {
                if (value.ToLower() == "true" || value == "1")
                {
                    GameHandler.DrawGrid = true;
                    return true;
                }
                else if (value.ToLower() == "false" || value == "0")
                {
                    GameHandler.DrawGrid = false;
                    return true;
                }
            }

            // Same parsing as showgrid, applied to DrawHandler.replaceColor.
            if (name == "replacecolor")
            {
                if (value.ToLower() == "true" || value == "1")
                {
                    DrawHandler.replaceColor = true;
                    return true;
                }
                else if (value.ToLower() == "false" || value == "0")
                {
                    DrawHandler.replaceColor = false;
                    return true;
                }
            }

            if(name == "noiseamount")
            {
                try
                {
                    // int.Parse throws on text that is not a whole number in range. The catch
                    // turns that into a console error and a false return, and Execute then also
                    // writes its not-found message.
                    DrawHandler.noiseAmount = int.Parse(value);
                    return true;
                }
                catch(Exception)
                {
                    Console.Write("Not an integer", CInType.Error);
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// numVals is the argument count from getStringsBetween. Each branch checks it first and,
        /// on a mismatch, prints the expected call form. A failed int.Parse or byte.Parse is not
        /// caught inside this method.
        /// </summary>
        public static void ExecuteFunction(string name, List<string> vals, int numVals)
        {
            if(name=="getcolor")
            {
                if (numVals == 0)
                {
                    // Prints only the R, G and B channels; alpha is left out.
                    Console.Write("primary = " + DrawHandler.colorPrimary.R + "," + DrawHandler.colorPrimary.G + "," + DrawHandler.colorPrimary.B, CInType.Variable);
                    Console.Write("secondary = " + DrawHandler.colorSecondary.R + "," + DrawHandler.colorSecondary.G + "," + DrawHandler.colorSecondary.B, CInType.Variable);
                }
                else
                {
                    Console.Write("Cannot Execute: " + name, CInType.Error);
                    Console.Write("getColor()", CInType.Error);
                }
            }
            else if (name == "new")
            {
                if (numVals == 2)
                {
                    // Width comes first, so "new(64,32)" makes a picture 64 wide and 32 high. The
                    // sizes shown afterwards are read back from DrawHandler after the call.
                    DrawHandler.New(int.Parse(vals[0]), int.Parse(vals[1]));
                    Console.Write("New picture", CInType.Message);
                    Console.Write("Width:" + DrawHandler.Width, CInType.Variable);
                    Console.Write("Height:" + DrawHandler.Height, CInType.Variable);
                }
                else
                {
                    Console.Write("Cannot Execute: " + name, CInType.Error);
                    Console.Write("new(int width, int height)", CInType.Error);
                }
            }
            else if (name == "undo")
            {
                if (numVals == 0)
                {
                    DrawHandler.Undo();
                }
                else
                {
                    Console.Write("Cannot Execute: " + name, CInType.Error);
                    Console.Write("undo()", CInType.Error);
                }
            }
            else if (name == "resize")
            {
                if (numVals == 2)
                {
                    DrawHandler.ResizePicture(int.Parse(vals[0]), int.Parse(vals[1]));
                }
                else
                {
                    Console.Write("Cannot Execute: " + name, CInType.Error);
                    Console.Write("resize(int width, int height)", CInType.Error);
                }
            }
            else if (name == "setcellsize")
            {
                if (numVals == 2)
                {
                    DrawHandler.cellWidth = int.Parse(vals[0]);
                    DrawHandler.cellHeight = int.Parse(vals[1]);
                }
                else
                {
                    Console.Write("Cannot Execute: " + name, CInType.Error);
                    Console.Write("setCellSize(int cellWidth, int cellHeight)", CInType.Error);
                }
            }
            else if (name == "setprimary")
            {
                if (numVals == 4)
                {
                    // byte.Parse keeps each value in 0..255. The order is red, green, blue, then
                    // alpha.
                    DrawHandler.colorPrimary = new Microsoft.Xna.Framework.Graphics.Color(byte.Parse(vals[0]), byte.Parse(vals[1]), byte.Parse(vals[2]), byte.Parse(vals[3]));
                }
                else
                {
                    Console.Write("Cannot Execute: " + name, CInType.Error);
                    Console.Write("setprimary(byte r, byte g, byte b, byte alpha)", CInType.Error);
                }
            }
            else if (name == "setsecondary")
            {
                if (numVals == 4)
                {
                    DrawHandler.colorSecondary = new Microsoft.Xna.Framework.Graphics.Color(byte.Parse(vals[0]), byte.Parse(vals[1]), byte.Parse(vals[2]), byte.Parse(vals[3]));
                }
                else
                {
                    Console.Write("Cannot Execute: " + name, CInType.Error);
                    Console.Write("setsecondary(byte r, byte g, byte b, byte alpha)", CInType.Error);
                }
            }
            else if (name == "clear")
            {
                if (numVals == 0)
                {
                    // Clearing is done by starting a new picture of the current size.
                    DrawHandler.New(DrawHandler.Width, DrawHandler.Height);
                }
                else
                {
                    Console.Write("Cannot Execute: " + name, CInType.Error);
                    Console.Write("clear()", CInType.Error);
                }
            }
            else if (name == "copycellto")
            {
                if (numVals == 4)
                {
                    // The first Point is built from x1,y1 and the second from x2,y2, and they are
                    // passed in that order.
                    DrawHandler.CopyCellTo(new Point(int.Parse(vals[0]), int.Parse(vals[1])), new Point(int.Parse(vals[2]), int.Parse(vals[3])));
                }
                else
                {
                    Console.Write("Cannot Execute: " + name, CInType.Error);
                    Console.Write("copycellto(int x1, int y1, int x2, int y2)", CInType.Error);
                }
            }
            else if (name == "replace")
            {
                if (numVals == 1)
                {
                    // 0 turns every pixel equal to the primary color into the secondary color, and
                    // 1 does the reverse. Color equality compares all four channels, alpha
                    // included.
                    int primaryFill = int.Parse(vals[0]);

                    for(int i=0;i<DrawHandler.Width;i++)
                    {
                        for(int j=0;j<DrawHandler.Height;j++)
                        {
                            if (primaryFill==0)
                            {
                                if(DrawHandler.GetColor(i,j) == DrawHandler.colorPrimary)
                                {
                                    DrawHandler.ChangeColor(i, j, DrawHandler.colorSecondary);
                                }
                            }
                            else if (primaryFill == 1)
                            {
                                if (DrawHandler.GetColor(i, j) == DrawHandler.colorSecondary)
                                {
                                    DrawHandler.ChangeColor(i, j, DrawHandler.colorPrimary);
                                }
                            }
                        }
                    }

                    // Any other number still walks every pixel without changing one, then reports
                    // this error.
                    if(primaryFill!=0 && primaryFill!=1)
                    {
                        Console.Write("Not bool", CInType.Error);
                        Console.Write("Replace(bool primaryFill)", CInType.Error);
                    }
                }
                else
                {
                    Console.Write("Cannot Execute: " + name, CInType.Error);
                    Console.Write("Replace(bool primaryFill)", CInType.Error);
                }
            }
            else if (name == "????")
            {
                if (numVals == 0)
                {
                    
                }
                else
                {
                    Console.Write("Cannot Execute: " + name, CInType.Error);
                    Console.Write("????()", CInType.Error);
                }
            }
            else
            {
                Console.Write("Unkown Function: " + name, CInType.Error);
            }
        }

        /// <summary>
        /// Names shown by help under gettable variables. getVariable matches its own literals.
        /// </summary>
        public static List<String> gVars = new List<string>(new string[] {
            "picturesize",
            "cellsize",
            "cellsaccross",
            "cellsdown",
            "cellcurrent",
            "cellstart",
            "cellend",
            "historycount",
            "framedelay",
            "tool"
        });

        /// <summary>
        /// Names shown by help under settable variables. setVariable matches its own literals.
        /// </summary>
        public static List<string> sVars = new List<string>(new string[] {
            "tool",
            "framedelay",
            "showgrid/drawgrid",
            "noiseAmount"
        });

        /// <summary>
        /// Display forms printed by help. Execute lowercases the typed name, so "SetCellSize(8,8)"
        /// reaches the "setcellsize" branch.
        /// </summary>
        public static List<string> functions = new List<string>(new string[]{
            "GetColor()",
            "New(int width, int height)",
            "Undo()",
            "Resize(int width, int height)",
            "SetCellSize(int cellWidth, int cellHeight)",
            "SetPrimary(byte r, byte g, byte b, byte a)",
            "SetSecondary(byte r, byte g, byte b, byte a)",
            "Clear()",
            "CopyCellTo(int x1, int y1, int x2, int y2)",
            "Replace(bool isPrimaryFill)"
        });
    }
}
