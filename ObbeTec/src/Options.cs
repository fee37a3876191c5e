using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace ObbeTec
{
    /// <summary>
    /// Classe de amazenamento dos valores das constantes de configuração do programa. 
    /// Todos os items são geralmente Estáticos...
    /// </summary>
    public class Options
    {
        ///<summary>Numero de objetos Identificados no processamento..</summary>
        public static int numberObj
        {
            set
            {
                // Stored before the form check so the count is kept in windowless runs, where form
                // stays null.
                NumberObj = value;
                if (form != null)
                {
                    form.numberObjsTB.Text = value.ToString();
                    // Refresh repaints the text box now instead of when the message loop next gets
                    // to it.
                    form.numberObjsTB.Refresh();
                }
            }
            get
            {
                return NumberObj;
            }
        }

        ///<summary>Barra de progresso de processamento..</summary>
        public static int progressBar
        {
            set
            {
                // The backing field is assigned before the display update. ProgressBar.Value
                // throws ArgumentOutOfRangeException for values outside the bar's
                // Minimum..Maximum, in which case the field already holds the new value.
                ProgressBar = value;
                if (form != null)
                {
                    // Refresh repaints the bar now instead of when the message loop next gets to
                    // it.
                    form.progressBar.Value = value; form.progressBar.Refresh();
                }
            }
            get
            {
                return ProgressBar;
            }
        }

        ///<summary>Exibição da barra de progresso de processamento..</summary>
        public static string status
        {
            set
            {
                // Every status text is appended to outputMsg before the form check, so messages
                // are kept when there is no window. The property has no getter; the message
                // history is read from outputMsg.
                outputMsg.Add(value);
                if (form != null)
                {
                    // Refresh repaints the label now instead of when the message loop next gets to
                    // it.
                    form.operationLabel.Text = value; form.operationLabel.Refresh();
                }
            }
        }

        /// <summary>
        /// Filtro de limiarização das componentes de gradiente. Valor translada o eixo 0 para cima ou para baixo (+-) e elimina e/ou exacerba os valores.
        /// </summary>
        public static int floodingStopCondEdit = 4;

        /// <summary>
        /// A pintura dos objetos ser de baixo para cima. Muito mais lenta, melhora a sentitividade.
        /// </summary>
        public static bool LowerCompleteCB = false;

        /// <summary>
        /// Compoites do gradiente são calculado em 5 pixels (versão experimental).
        /// </summary>
        public static bool gradient5CB = false;

        /// <summary>
        /// Mostrar a imagem de Gradiente com as componentes separadas (R.G.B.)
        /// </summary>
        public static bool mergeCB = true;

        /// <summary>
        /// Mostrar o Plano em 45o com o máximo escolhido em busca de painês com valores maximos diferentes daqueles achados pelo algoritmo.
        /// </summary>
        public static bool maxSeletionCB = false;

        /// <summary>
        /// (Ativado como padrão) Ativa TimeStamp baseado no primeiro de cada setor ou leitura do arquivo de tempos VALRIDOR_TIMES, caso seja indicado
        /// </summary>
        public static bool GETTIME = true;

        /// <summary>
        /// Cria uma visualização com os paines finais em cores diferentes
        /// </summary>
        public static bool strokeCheckBox = false;

        /// <summary>
        /// Numero de pixels minimos para aceitar as marcas como objetos.
        /// </summary>
        public static int minPixelsEdit = 0;

        /// <summary>
        /// Numero de pixels maximos para aceitar as marcas como objetos.
        /// </summary>
        public static int maxPixelsEdit = 0;

        /// <summary>
        /// As marcas devem possuir pelo menos um pixel desse valor no gradiente.
        /// </summary>
        public static int minGradAmpEdit = 0;

        /// <summary>
        ///  As marcas devem possuir pelo menos um pixel desse valor na imagem original.
        /// </summary>
        public static int minAmpEdit = 20;

        /// <summary>
        ///  O percentual de pixels validos no objeto deve ser maior ou igual ao indicado por esse valor.
        /// </summary>
        public static float minPxVsGAEdit = 0;

        /// <summary>
        /// Apresenta o histograma completo das componentes de gradiente da imagem.
        /// </summary>
        public static bool showHistGraph = false;

        /// <summary>
        /// Apresenta os setores e as linhas abstraidas do máximo relativo em cada setor. Nessa imagem serã mostrados os eventos proximos no mesmo setor.
        /// </summary>
        public static bool showSectioning = false;

        /// <summary>
        /// Apresenta as marcas finais atribuídas no processo de trandição dos planos com determinada amplitude, determinando o objeto/evento original na imagem original.
        /// </summary>
        public static bool showMarks = false;

        /// <summary>
        /// Apresenta o contorno nos objetos finais encontrados.
        /// </summary>
        public static bool showContour = true;

        /// <summary>
        /// Apresenta os picos minimos em cada objeto (somente de componentes e interesse), utilizando o ponto minimo no mar de gradiente.
        /// </summary>
        public static bool ShowMaximum = true;

        /// <summary>
        /// Fator de ponderação do mar de gradiente dentro de um objeto. Geralnete, valores maiores aceitam as sombras e/ou os painés em outro exe no pico centralizado (menos painês).
        /// </summary>
        public static int BackEdit = 85;

        /// <summary>
        /// O tamanho dos setores que serão feitos da imagem, com o objetivo de atribuir a cada um deles máximos relativos que deverão ser monitorados na transição de planos.
        /// </summary>
        public static int SectioningTreshEdit = 10;

        /// <summary>
        /// Ativa o filtro de limiarização para gradientes.
        /// </summary>
        public static bool gradFilterCB = false;

        /// <summary>
        /// Atribui a lista de picos uma lista de valores que serão numerados de 1 a n, para ajudar na identificação dos objetos encontrados, apenas visual.
        /// </summary>
        public static bool FloodingCB = false;

        /// <summary>
        /// Valor do percential de amplitude relativo ao máximo de cada gaussiana que determina a condição de parada do método de inundação. 
        /// Valores maiores leva a inclusão de falsos positivos (ou maior número de painês), 
        /// indica que o a base do painé é maior, ao passo que valores menores indica uma menor base para os painês e geralmente menos painês na imagem final.
        /// </summary>
        public static int amplitudePercentageEdit = 5;

        /// <summary>
        /// Número mínimo de pixels válidos em todo o plano para aceitar o objeto (ou setor).
        /// </summary>
        public static int minRangeAPEdit = 3;

        /// <summary>
        /// Exibição das componentes de gardiente utilizando uma escala negativa e amplificação dos valores abruptos (Contraste fixo máximo).
        /// </summary>
        public static bool NegativeCheckBoxd = false;

        /// <summary>
        /// Escolha de cor/canal a ser processado na imagem. Cor * - utiliza o canal red da imagem original como tons de cinza (melhor resultado), 
        /// Gray - utiliza escala de convrsão a partir de RGB para cinza, red - utiliza o canal R, green - utiliza o canal G, blue - utiliza o canal B.
        /// </summary>
        public static int channelTypeRG = 0;

        /// <summary>
        /// Ativa filtro direcional por ponderação com máscaras convolucionais direcionais.
        /// </summary>
        public static bool meanFilterCB = true;

        /// <summary>
        /// Apenas permite selecionar o filtro de máscara nos objetos indicados como pretos (digitalmente) na imagem.
        /// </summary>
        public static bool useBlackMaskCB = false;

        /// <summary>
        /// Ativa ou desativa a remoção de ruido na imagem através da rotina de media de ruido de Gonzalez.
        /// </summary>
        public static bool gradientPreProcessing = false;

        /// <summary>
        /// Read once, when the class is first used. Neither pathName nor fileName is saved to or
        /// loaded from the XML file.
        /// </summary>
        public static String pathName = Application.StartupPath;
        
        public static String fileName = "";

        /// <summary>
        /// Cor utilizada para pontuar os máximos no exe/objeto final encontrado.
        /// </summary>
        public static Color maximumColor = Color.Blue;

        /// <summary>
        /// Cor para contornar os painês na imagem final.
        /// </summary>
        public static Color contourColor = Color.Black;

        /// <summary>
        /// Margem a ser adicionada entre as colunas dos planos 2D em saida texto de calibração .dat
        /// </summary>
        public static int MarginEdit = 10;

        /// <summary>
        /// Salva/Salvar a imagem de traces em TIF/Objetos/VALRIDOR_Traces e Traces/VALRIDOR_Traces
        /// </summary>
        public static bool autoSave = false;

        /// <summary>
        /// Fazer backup dos arquivos de Picos encontrados gerados pelo método de inundação
        /// </summary>
        public static bool savePeaksList = true;

        /// <summary>
        /// Fazer backup dos arquivos de imagens (colored e VALRIDOR_Cut) em seus respectivos diretórios.
        /// </summary>
        public static bool saveVALRIDORImges = false;

        /// <summary>
        /// Gera informações no arquivo de marcas e em imagens ImageJ para depuração detalhada do algoritmo.
        /// </summary>
        public static bool saveDebug = false;

        /// <summary>
        /// These four are printed by toString but are not written by SaveConfig, read by LoadConfig
        /// or settable through SetParam.
        /// </summary>
        public static bool oldGradCB = false;
        public static float gradDevEdit = 0;
        public static float momentumWEdit = 0;
        public static float alphaEdit = 0;
        public static bool SortMaxInfo = false;

        /// <summary>
        /// Recurso para melhora da marcações de painês em condições ruidosas, baseada em letra da AT&T no Journal of Statistical Planning and Inference de 2001 vol. 97, pág. 15.
        /// </summary>
        public static bool watershedMarksCB = false;

        /// <summary>
        /// Indica que o das marcas de watershed serãoo imersas nos pixeis com valor 255 ao invés de valor 0, o que representa outra alteração na imagem original de watershed, mas deve-se também ajustar o watershedthreshold do algoritmo que é interno ao plugin.
        /// </summary>
        public static bool watershedImmersionCB = false;

        /// <summary>
        /// Assigning NumberObj directly skips the text box update done by the numberObj setter.
        /// </summary>
        static int NumberObj = 0;

        /// <summary>
        /// Valor atualizado pelo program para indicar o progresso no processamento.
        /// </summary>
        static int ProgressBar = 0;

        /// <summary>
        /// Each assignment to status adds one entry; nothing in this class removes entries.
        /// </summary>
        public static List<String> outputMsg = new List<string>();

        /// <summary>
        /// Ponteiro para a janela atualmente em uso.
        /// </summary>
        public static VALRIDORConfigForm form = null;

        /// <summary>
        /// Salvar todas as constantes de configuração no arquivo informado.
        /// </summary>
        /// <param name="filename">caminho completo + nome de arquivo XML.</param>
        public static void SaveConfig(String filename)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.NewLineOnAttributes = true;

            // XmlWriter.Create replaces an existing file of the same name. LoadConfig looks
            // elements up by name, so their order here does not matter. A new setting needs the
            // same name here, in LoadConfig, in SetParam and in toString.
            XmlWriter writer = XmlWriter.Create(filename, settings);
            writer.WriteStartDocument();
            writer.WriteStartElement("VALRIDOR");
            writer.WriteElementString("floodingStopCondEdit", floodingStopCondEdit.ToString());
            writer.WriteElementString("LowerCompleteCB", LowerCompleteCB.ToString());
            writer.WriteElementString("gradient5CB", gradient5CB.ToString());
            writer.WriteElementString("mergeCB", mergeCB.ToString());
            writer.WriteElementString("maxSeletionCB", maxSeletionCB.ToString());
            writer.WriteElementString("GETTIME", GETTIME.ToString());
            writer.WriteElementString("strokeCheckBox", strokeCheckBox.ToString());
            writer.WriteElementString("minPixelsEdit", minPixelsEdit.ToString());
            writer.WriteElementString("maxPixelsEdit", maxPixelsEdit.ToString());
            writer.WriteElementString("minGradAmpEdit", minGradAmpEdit.ToString());
            writer.WriteElementString("minAmpEdit", minAmpEdit.ToString());
            // float.ToString uses the current culture, so 0.5 is written as "0,5" under a culture
            // with a decimal comma. LoadConfig reads it back with Convert.ToSingle and SetParam
            // with float.TryParse, both in the current culture, so the value only reads back the
            // same under a culture with the same separator.
            writer.WriteElementString("minPxVsGAEdit", minPxVsGAEdit.ToString());

            writer.WriteElementString("showHistGraph", showHistGraph.ToString());
            writer.WriteElementString("showSectioning", showSectioning.ToString());
            writer.WriteElementString("showMarks", showMarks.ToString());
            writer.WriteElementString("showContour", showContour.ToString());
            writer.WriteElementString("ShowMaximum", ShowMaximum.ToString());
            writer.WriteElementString("BackEdit", BackEdit.ToString());
            writer.WriteElementString("SectioningTreshEdit", SectioningTreshEdit.ToString());
            writer.WriteElementString("gradFilterCB", gradFilterCB.ToString());
            writer.WriteElementString("FloodingCB", FloodingCB.ToString());
            writer.WriteElementString("amplitudePercentageEdit", amplitudePercentageEdit.ToString());
            writer.WriteElementString("minRangeAPEdit", minRangeAPEdit.ToString());
            writer.WriteElementString("NegativeCheckBoxd", NegativeCheckBoxd.ToString());
            writer.WriteElementString("channelTypeRG", channelTypeRG.ToString());
            writer.WriteElementString("meanFilterCB", meanFilterCB.ToString());
            
            writer.WriteElementString("gradientPreProcessing", gradientPreProcessing.ToString());
            writer.WriteElementString("useBlackMaskCB", useBlackMaskCB.ToString());
            writer.WriteElementString("MarginEdit", MarginEdit.ToString());
            // Color.Name gives the plain name for known colors such as Blue. A color built from
            // ARGB values is written as its hex value, which LoadConfig reads back as that value.
            writer.WriteElementString("maximumColor", maximumColor.Name);
            writer.WriteElementString("contourColor", contourColor.Name);
            writer.WriteElementString("autoSave", autoSave.ToString());
            writer.WriteElementString("savePeaksList", savePeaksList.ToString());
            writer.WriteElementString("saveVALRIDORImges", saveVALRIDORImges.ToString());
            writer.WriteElementString("saveDebug", saveDebug.ToString());
            writer.WriteElementString("SortMaxInfo", SortMaxInfo.ToString());
            writer.WriteElementString("watershedImmersionCB", watershedImmersionCB.ToString());
            writer.WriteElementString("watershedMarksCB", watershedMarksCB.ToString());
            // Closes the VALRIDOR root element; WriteEndDocument then ends the document.
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Flush();
            writer.Close();
        }

        /// <summary>
        /// Carregar todas as constantes de configuração a partir de arquivo XML
        /// </summary>
        /// <param name="filename">Caminho completo + nome de arquivo XML.</param>
        /// <returns>se o arquivo existe</returns>
        public static Boolean LoadConfig(String filename)
        {
            // false means only that the file does not exist. A file that exists but is not
            // well-formed XML makes Load throw instead.
            if (!File.Exists(filename)) return false;

            XmlDocument doc = new XmlDocument();
            // With no resolver the document does not fetch external DTDs or entities that the file
            // refers to.
            doc.XmlResolver = null;
            doc.Load(filename);

            // GetElementsByTagName searches the whole document and only the first VALRIDOR element is
            // read. If the file has none, listvalue[0] is null and the first lookup below throws
            // NullReferenceException.
            XmlNodeList listvalue = doc.GetElementsByTagName("VALRIDOR");
            int argb;

            // Each setting is read only if its element is present, so an absent element keeps the
            // value already in memory. Text that does not convert makes Convert throw, leaving the
            // settings read before it changed and the rest as they were. Element names must match
            // those written by SaveConfig exactly, and the first element with a given name wins.
            if (listvalue[0].SelectSingleNode("floodingStopCondEdit") != null)
                floodingStopCondEdit = Convert.ToInt32(listvalue[0]["floodingStopCondEdit"].InnerText);

            // Convert.ToBoolean accepts "True" or "False" in any letter case, which covers what
            // bool.ToString writes in SaveConfig.
            if (listvalue[0].SelectSingleNode("LowerCompleteCB") != null)
                LowerCompleteCB = Convert.ToBoolean(listvalue[0]["LowerCompleteCB"].InnerText);

            if (listvalue[0].SelectSingleNode("gradient5CB") != null)
                gradient5CB = Convert.ToBoolean(listvalue[0]["gradient5CB"].InnerText);

            if (listvalue[0].SelectSingleNode("mergeCB") != null)
                mergeCB = Convert.ToBoolean(listvalue[0]["mergeCB"].InnerText);

            if (listvalue[0].SelectSingleNode("maxSeletionCB") != null)
                maxSeletionCB = Convert.ToBoolean(listvalue[0]["maxSeletionCB"].InnerText);

            if (listvalue[0].SelectSingleNode("GETTIME") != null)
                GETTIME = Convert.ToBoolean(listvalue[0]["GETTIME"].InnerText);

            if (listvalue[0].SelectSingleNode("strokeCheckBox") != null)
                strokeCheckBox = Convert.ToBoolean(listvalue[0]["strokeCheckBox"].InnerText);

            if (listvalue[0].SelectSingleNode("minPixelsEdit") != null)
                minPixelsEdit = Convert.ToInt32(listvalue[0]["minPixelsEdit"].InnerText);

            if (listvalue[0].SelectSingleNode("maxPixelsEdit") != null)
                maxPixelsEdit = Convert.ToInt32(listvalue[0]["maxPixelsEdit"].InnerText);

            if (listvalue[0].SelectSingleNode("minGradAmpEdit") != null)
                minGradAmpEdit = Convert.ToInt32(listvalue[0]["minGradAmpEdit"].InnerText);

            if (listvalue[0].SelectSingleNode("minAmpEdit") != null)
                minAmpEdit = Convert.ToInt32(listvalue[0]["minAmpEdit"].InnerText);

            if (listvalue[0].SelectSingleNode("minPxVsGAEdit") != null)
                minPxVsGAEdit = Convert.ToSingle(listvalue[0]["minPxVsGAEdit"].InnerText);

            if (listvalue[0].SelectSingleNode("showHistGraph") != null)
                showHistGraph = Convert.ToBoolean(listvalue[0]["showHistGraph"].InnerText);

            if (listvalue[0].SelectSingleNode("showSectioning") != null)
                showSectioning = Convert.ToBoolean(listvalue[0]["showSectioning"].InnerText);

            if (listvalue[0].SelectSingleNode("showMarks") != null)
                showMarks = Convert.ToBoolean(listvalue[0]["showMarks"].InnerText);

            if (listvalue[0].SelectSingleNode("showContour") != null)
                showContour = Convert.ToBoolean(listvalue[0]["showContour"].InnerText);

            if (listvalue[0].SelectSingleNode("ShowMaximum") != null)
                ShowMaximum = Convert.ToBoolean(listvalue[0]["ShowMaximum"].InnerText);

            if (listvalue[0].SelectSingleNode("BackEdit") != null)
                BackEdit = Convert.ToInt32(listvalue[0]["BackEdit"].InnerText);

            if (listvalue[0].SelectSingleNode("SectioningTreshEdit") != null)
                SectioningTreshEdit = Convert.ToInt32(listvalue[0]["SectioningTreshEdit"].InnerText);

            if (listvalue[0].SelectSingleNode("gradFilterCB") != null)
                gradFilterCB = Convert.ToBoolean(listvalue[0]["gradFilterCB"].InnerText);

            if (listvalue[0].SelectSingleNode("FloodingCB") != null)
                FloodingCB = Convert.ToBoolean(listvalue[0]["FloodingCB"].InnerText);

            if (listvalue[0].SelectSingleNode("amplitudePercentageEdit") != null)
                amplitudePercentageEdit = Convert.ToInt32(listvalue[0]["amplitudePercentageEdit"].InnerText);

            if (listvalue[0].SelectSingleNode("minRangeAPEdit") != null)
                minRangeAPEdit = Convert.ToInt32(listvalue[0]["minRangeAPEdit"].InnerText);

            if (listvalue[0].SelectSingleNode("NegativeCheckBoxd") != null)
                NegativeCheckBoxd = Convert.ToBoolean(listvalue[0]["NegativeCheckBoxd"].InnerText);

            if (listvalue[0].SelectSingleNode("channelTypeRG") != null)
                channelTypeRG = Convert.ToInt32(listvalue[0]["channelTypeRG"].InnerText);

            if (listvalue[0].SelectSingleNode("meanFilterCB") != null)
                meanFilterCB = Convert.ToBoolean(listvalue[0]["meanFilterCB"].InnerText);

            if (listvalue[0].SelectSingleNode("useBlackMaskCB") != null)
                useBlackMaskCB = Convert.ToBoolean(listvalue[0]["useBlackMaskCB"].InnerText);

            if (listvalue[0].SelectSingleNode("gradientPreProcessing") != null)
                gradientPreProcessing = Convert.ToBoolean(listvalue[0]["gradientPreProcessing"].InnerText);

            if (listvalue[0].SelectSingleNode("contourColor") != null)
                contourColor = int.TryParse(listvalue[0]["contourColor"].InnerText, NumberStyles.HexNumber, null, out argb)
                    ? Color.FromArgb(argb) : Color.FromName(listvalue[0]["contourColor"].InnerText);

            if (listvalue[0].SelectSingleNode("maximumColor") != null)
                maximumColor = int.TryParse(listvalue[0]["maximumColor"].InnerText, NumberStyles.HexNumber, null, out argb)
                    ? Color.FromArgb(argb) : Color.FromName(listvalue[0]["maximumColor"].InnerText);

            if (listvalue[0].SelectSingleNode("MarginEdit") != null)
                MarginEdit = Convert.ToInt32(listvalue[0]["MarginEdit"].InnerText);

            if (listvalue[0].SelectSingleNode("autoSave") != null)
                autoSave = Convert.ToBoolean(listvalue[0]["autoSave"].InnerText);

            if (listvalue[0].SelectSingleNode("savePeaksList") != null)
                savePeaksList = Convert.ToBoolean(listvalue[0]["savePeaksList"].InnerText);

            if (listvalue[0].SelectSingleNode("saveVALRIDORImges") != null)
                saveVALRIDORImges = Convert.ToBoolean(listvalue[0]["saveVALRIDORImges"].InnerText);

            if (listvalue[0].SelectSingleNode("saveDebug") != null)
                saveDebug = Convert.ToBoolean(listvalue[0]["saveDebug"].InnerText);

            if (listvalue[0].SelectSingleNode("SortMaxInfo") != null)
                SortMaxInfo = Convert.ToBoolean(listvalue[0]["SortMaxInfo"].InnerText);

            if (listvalue[0].SelectSingleNode("watershedImmersionCB") != null)
                watershedImmersionCB = Convert.ToBoolean(listvalue[0]["watershedImmersionCB"].InnerText);

            if (listvalue[0].SelectSingleNode("watershedMarksCB") != null)
                watershedMarksCB = Convert.ToBoolean(listvalue[0]["watershedMarksCB"].InnerText);

            //finalize
            doc = null;

            // Returned even when the VALRIDOR element holds none of the known settings.
            return true;
        }

        /// <summary>
        /// Configura os parametros de entrada em modo sem janelas, ou seja, sem interface gráfica.
        /// </summary>
        /// <param name="args">string numa sintaxe de variavel=valor</param>
        /// <returns>Se o varivável indicada foi parametrizada</returns>
        public static Boolean SetParam(String args)
        {
            // A pair with a second '=' such as "BackEdit=8=5" splits into three parts and is
            // rejected below. "BackEdit=" gives two parts with an empty value, which every
            // TryParse refuses. Names are matched case-sensitively and spaces around the name or
            // value are not trimmed, so "BackEdit = 8" matches no case.
            String[] param = args.Split('=');
            // Input with no '=' at all gives one part and is rejected here as well.
            if (param.Length != 2) return false;

            String argument = param[0];
            String value = param[1];

            switch (argument)
            {
                case "floodingStopCondEdit":
                    // On a failed parse TryParse still writes to its out argument, so a bad value
                    // such as "abc" sets floodingStopCondEdit to 0 and the method returns false.
                    // The same holds for every TryParse case below, where a failed boolean parse
                    // leaves the field false and a failed number parse leaves it 0.
                    return int.TryParse(value, out floodingStopCondEdit);
                case "LowerCompleteCB":
                    return Boolean.TryParse(value, out LowerCompleteCB);

                case "gradient5CB":
                    return Boolean.TryParse(value, out gradient5CB);

                case "mergeCB":
                    return Boolean.TryParse(value, out mergeCB);

                case "maxSeletionCB":
                    return Boolean.TryParse(value, out maxSeletionCB);

                case "GETTIME":
                    return Boolean.TryParse(value, out GETTIME);

                case "strokeCheckBox":
                    return Boolean.TryParse(value, out strokeCheckBox);

                case "minPixelsEdit":
                    return int.TryParse(value, out minPixelsEdit);

                case "maxPixelsEdit":
                    return int.TryParse(value, out maxPixelsEdit);

                case "minGradAmpEdit":
                    return int.TryParse(value, out minGradAmpEdit);

                case "minAmpEdit":
                    return int.TryParse(value, out minAmpEdit);

                case "minPxVsGAEdit":
                    return float.TryParse(value, out minPxVsGAEdit);

                case "showHistGraph":
                    return Boolean.TryParse(value, out showHistGraph);

                case "showSectioning":
                    return Boolean.TryParse(value, out showSectioning);

                case "showMarks":
                    return Boolean.TryParse(value, out showMarks);

                case "showContour":
                    return Boolean.TryParse(value, out showContour);

                case "ShowMaximum":
                    return Boolean.TryParse(value, out ShowMaximum);

                case "BackEdit":
                    return int.TryParse(value, out BackEdit);

                case "SectioningTreshEdit":
                    return int.TryParse(value, out SectioningTreshEdit);

                case "gradFilterCB":
                    return Boolean.TryParse(value, out gradFilterCB);

                case "FloodingCB":
                    return Boolean.TryParse(value, out FloodingCB);

                case "amplitudePercentageEdit":
                    return int.TryParse(value, out amplitudePercentageEdit);

                case "minRangeAPEdit":
                    return int.TryParse(value, out minRangeAPEdit);

                case "NegativeCheckBoxd":
                    return Boolean.TryParse(value, out NegativeCheckBoxd);

                case "channelTypeRG":
                    return int.TryParse(value, out channelTypeRG);

                case "meanFilterCB":
                    return Boolean.TryParse(value, out meanFilterCB);

                case "useBlackMaskCB":
                    return Boolean.TryParse(value, out useBlackMaskCB);

                case "gradientPreProcessing":
                    return Boolean.TryParse(value, out gradientPreProcessing);

                // Color.FromName accepts any text without failing; an unknown name yields a color
                // that keeps the name but is not a known color, so it is set and refused like a
                // bad value above.
                case "contourColor":
                    contourColor = Color.FromName(value);
                    return contourColor.IsKnownColor;
                case "maximumColor":
                    maximumColor = Color.FromName(value);
                    return maximumColor.IsKnownColor;

                case "MarginEdit":
                    return int.TryParse(value, out MarginEdit);

                case "autoSave":
                    return Boolean.TryParse(value, out autoSave);

                case "savePeaksList":
                    return Boolean.TryParse(value, out savePeaksList);

                case "saveVALRIDORImges":
                    return Boolean.TryParse(value, out saveVALRIDORImges);

                case "saveDebug":
                    return Boolean.TryParse(value, out saveDebug);

                case "SortMaxInfo":
                    return Boolean.TryParse(value, out SortMaxInfo);

                case "watershedImmersionCB":
                    return Boolean.TryParse(value, out watershedImmersionCB);

                case "watershedMarksCB":
                    return Boolean.TryParse(value, out watershedMarksCB);
            }

            // Reached for any name not listed above.
            return false;
        }

        /// <summary>
        /// Mostra os valores em string para facilitação de depuração
        /// </summary>
        /// <returns></returns>
        public static String toString()
        {
            String output = "";
            output += "floodingStopCondEdit : " + floodingStopCondEdit.ToString() + "\n";
            output += "LowerCompleteCB : " + LowerCompleteCB.ToString() + "\n";
            output += "gradient5CB : " + gradient5CB.ToString() + "\n";
            output += "mergeCB : " + mergeCB.ToString() + "\n";
            output += "maxSeletionCB : " + maxSeletionCB.ToString() + "\n";
            output += "GETTIME : " + GETTIME.ToString() + "\n";
            output += "strokeCheckBox : " + strokeCheckBox.ToString() + "\n";
            output += "minPixelsEdit : " + minPixelsEdit.ToString() + "\n";
            output += "maxPixelsEdit : " + maxPixelsEdit.ToString() + "\n";
            output += "minGradAmpEdit : " + minGradAmpEdit.ToString() + "\n";
            output += "minAmpEdit : " + minAmpEdit.ToString() + "\n";
            output += "minPxVsGAEdit : " + minPxVsGAEdit.ToString() + "\n";

            output += "showHistGraph : " + showHistGraph.ToString() + "\n";
            output += "showSectioning : " + showSectioning.ToString() + "\n";
            output += "showMarks : " + showMarks.ToString() + "\n";
            output += "showContour : " + showContour.ToString() + "\n";
            output += "ShowMaximum : " + ShowMaximum.ToString() + "\n";
            output += "BackEdit : " + BackEdit.ToString() + "\n";
            output += "SectioningTreshEdit : " + SectioningTreshEdit.ToString() + "\n";
            output += "gradFilterCB : " + gradFilterCB.ToString() + "\n";
            output += "FloodingCB : " + FloodingCB.ToString() + "\n";
            output += "amplitudePercentageEdit : " + amplitudePercentageEdit.ToString() + "\n";
            output += "minRangeAPEdit : " + minRangeAPEdit.ToString() + "\n";
            output += "NegativeCheckBoxd : " + NegativeCheckBoxd.ToString() + "\n";
            output += "channelTypeRG : " + channelTypeRG.ToString() + "\n";
            output += "meanFilterCB : " + meanFilterCB.ToString() + "\n";
            // pathName and fileName appear here although the XML file does not hold them.
            output += "pathName : " + pathName.ToString() + "\n";
            output += "fileName : " + fileName.ToString() + "\n";

            output += "MarginEdit : " + MarginEdit.ToString() + "\n";
            output += "useBlackMaskCB : " + useBlackMaskCB.ToString() + "\n";
            output += "gradientPreProcessing : " + gradientPreProcessing.ToString() + "\n";
            // Color.ToString gives text in the form "Color [Blue]", unlike the plain Name that
            // SaveConfig writes.
            output += "maximumColor : " + maximumColor.ToString() + "\n";
            output += "contourColor : " + contourColor.ToString() + "\n";
            output += "autoSave : " + autoSave.ToString() + "\n";
            output += "savePeaksList : " + savePeaksList.ToString() + "\n";
            output += "saveVALRIDORImges : " + saveVALRIDORImges.ToString() + "\n";
            output += "saveDebug : " + saveDebug.ToString() + "\n";
            output += "oldGradCB : " + oldGradCB.ToString() + "\n";
            output += "gradDevEdit : " + gradDevEdit.ToString() + "\n";
            output += "momentumWEdit : " + momentumWEdit.ToString() + "\n";
            output += "alphaEdit : " + alphaEdit.ToString() + "\n";
            output += "SortMaxInfo : " + SortMaxInfo.ToString() + "\n";
            output += "watershedMarksCB : " + watershedMarksCB.ToString() + "\n";
            output += "watershedImmersionCB : " + watershedImmersionCB.ToString() + "\n";
            output += "NumberObj : " + NumberObj.ToString() + "\n";
            output += "ProgressBar : " + ProgressBar.ToString() + "\n";
            output += "outputMsg : " + String.Join("\n", outputMsg) + "\n";
            return output;
        }
    }
}
