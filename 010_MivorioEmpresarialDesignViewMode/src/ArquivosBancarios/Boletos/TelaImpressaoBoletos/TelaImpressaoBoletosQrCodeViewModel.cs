/*
 * Shows a list of bank slips one page at a time, one slip per page. The constructor forces TLS
 * 1.2, then downloads each slip's PDF from its link into a BoletosMundiPagg folder beside the
 * running assembly as PdfParcela{n}.pdf and renders it to PdfParcela{n}.png, with n counting from
 * 1 in list order. PaginaAtual holds the current page number as text, and the Pdf, PdfCaminho and
 * QrCode getters build their paths from it, so moving pages through that setter refreshes what the
 * view shows. Both save methods fetch the slips again from their links.
 */
using Caliburn.Micro;
using Mivorio.Empresarial.Design.Tecnologia.ConversorDeArquivos;
using Mivorio.Empresarial.IntegracaoApiPE.Entidades.Boletos.Retornos;
using Mivorio.Empresarial.Utilitarios;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Mivorio.Empresarial.Design.ViewModels.ArquivosBancarios.Boletos.TelaImpressaoBoletos
{
    public class TelaImpressaoBoletosQrCodeViewModel : Screen
    {
        /// <summary>
        /// One-based page number kept as text; it is the n in the file names and, minus one, the
        /// index into _boletos.
        /// </summary>
        private string _paginaAtual;
        public string PaginaAtual
        {
            get
            {
                return _paginaAtual;
            }
            set
            {
                _paginaAtual = value;
                NotifyOfPropertyChange(() => PaginaAtual);
                NotifyOfPropertyChange(() => Pdf);
                NotifyOfPropertyChange(() => QrCode);
            }
        }
        private string _pdf;
        public string Pdf
        {
            get
            {
                // Removing the DLL name from the assembly location leaves its folder with a
                // trailing separator; with the assembly in C:\App and page "2" this yields
                // C:\App\BoletosMundiPagg\PdfParcela2.png.
                return Assembly.GetExecutingAssembly().Location.Replace("Mivorio.Empresarial.Design.ViewModels.dll", "") + @"BoletosMundiPagg\PdfParcela" + _paginaAtual + ".png";
            }
            set
            {
                _pdf = value;
                NotifyOfPropertyChange(() => Pdf);
            }
        }

        private string _pdfCaminho;
        public string PdfCaminho
        {
            get
            {
                // Same folder and page number as Pdf, but the downloaded PDF rather than its
                // rendered image.
                return Assembly.GetExecutingAssembly().Location.Replace("Mivorio.Empresarial.Design.ViewModels.dll", "") + @"BoletosMundiPagg\PdfParcela" + _paginaAtual + ".pdf";
            }
            set
            {
                _pdfCaminho = value;
                NotifyOfPropertyChange(() => PdfCaminho);
            }
        }
        private string _qrCode;
        public string QrCode
        {
            get
            {
                return Assembly.GetExecutingAssembly().Location.Replace("Mivorio.Empresarial.Design.ViewModels.dll", "") + @"\BoletosMundiPagg\QrCodeParcela" + _paginaAtual + ".png";
            }
            set
            {
                _qrCode = value;
                NotifyOfPropertyChange(() => QrCode);
            }
        }

        /// <summary>
        /// List order fixes the page numbers, the file names and the index SalvarArquivo uses.
        /// </summary>
        private readonly List<RetornoBoleto> _boletos;
        /// <summary>
        /// Highest page AvancarPagina can reach, equal to the number of slips.
        /// </summary>
        private readonly int _limitePagina;

        public TelaImpressaoBoletosQrCodeViewModel(List<RetornoBoleto> boletos)
        {
            _boletos = boletos;
            PaginaAtual = "1";
            // Must run before GerarArquivos because the downloads happen inside the constructor.
            DefinirTls();
            GerarArquivos(_boletos);
            _limitePagina = _boletos.Count;
        }

        private void DefinirTls()
        {
            // ServicePointManager settings are process-wide, so they also apply to every later
            // HTTP connection in the application.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            ServicePointManager.Expect100Continue = true;
        }
        private void GerarArquivo(string linkArquivo, string nomeArquivo)
        {
            using (WebClient webClient = new WebClient())
            {
                // The whole response is held in memory and then written, replacing any file of the
                // same name; the folder must already exist, which GerarArquivos ensures.
                File.WriteAllBytes(System.Reflection.Assembly.GetExecutingAssembly().Location.Replace("Mivorio.Empresarial.Design.ViewModels.dll", "") + @"\BoletosMundiPagg\" + nomeArquivo, webClient.DownloadData(linkArquivo));
            }
        }
        private void GerarArquivos(List<RetornoBoleto> boletos)
        {
            // CreateDirectory does nothing if the folder already exists, so files from earlier
            // runs stay and are overwritten only where names repeat.
            Directory.CreateDirectory(System.Reflection.Assembly.GetExecutingAssembly().Location.Replace("Mivorio.Empresarial.Design.ViewModels.dll", "") + @"\BoletosMundiPagg");
            var pasta = System.Reflection.Assembly.GetExecutingAssembly().Location.Replace("Mivorio.Empresarial.Design.ViewModels.dll", "") + @"\BoletosMundiPagg\";
            var number = 1;
            foreach (var boleto in boletos)
            {
                // The slip and the image of its pages that the screen shows; the gateway's reply
                // carries no QR code, so QrCodeParcela{n}.png is not written here.
                GerarArquivo(boleto.LinkBoleto, "PdfParcela" + number + ".pdf");
                // Only the PNG written to disk is kept; the object returned by the conversion is
                // disposed at once.
                UtilitarioImagem.ConverterPdfImagem(pasta + "PdfParcela" + number + ".pdf", pasta + "PdfParcela" + number + ".png").Dispose();
                number++;
            }
        }
        public void FecharJanela()
        {
            TryClose();
        }

        public void AvancarPagina()
        {
            // Sets PaginaAtual, whose setter raises the change of Pdf and QrCode; the page is
            // clamped at _limitePagina. Convert.ToInt32 throws if the page text is not numeric.
            PaginaAtual = Convert.ToInt32(_paginaAtual) >= _limitePagina ? _limitePagina.ToString() : (Convert.ToInt32(_paginaAtual) + 1).ToString();
            _pdf = Assembly.GetExecutingAssembly().Location.Replace("Mivorio.Empresarial.Design.ViewModels.dll", "") + @"BoletosMundiPagg\PdfParcela" + _paginaAtual + ".pdf";
            _qrCode = Assembly.GetExecutingAssembly().Location.Replace("Mivorio.Empresarial.Design.ViewModels.dll", "") + @"\BoletosMundiPagg\QrCodeParcela" + _paginaAtual + ".png";
        }
        public void VoltarPagina()
        {
            // Page "1" is the floor; otherwise the number drops by one, for example "3" becomes
            // "2".
            PaginaAtual = _paginaAtual == "1" ? "1" : (Convert.ToInt32(_paginaAtual) - 1).ToString();
            _pdf = Assembly.GetExecutingAssembly().Location.Replace("Mivorio.Empresarial.Design.ViewModels.dll", "") + @"BoletosMundiPagg\PdfParcela" + _paginaAtual + ".pdf";
            _qrCode = Assembly.GetExecutingAssembly().Location.Replace("Mivorio.Empresarial.Design.ViewModels.dll", "") + @"\BoletosMundiPagg\QrCodeParcela" + _paginaAtual + ".png";
        }
        public void SalvarArquivo()
        {
            using (var saveFileDialog1 = new SaveFileDialog())
            {
                saveFileDialog1.InitialDirectory = @"c:\";
                saveFileDialog1.Filter = @"Pdf Files|*.pdf|All files (*.*)|*.*";
                saveFileDialog1.FileName = "BoletoParcela" + _paginaAtual;
                saveFileDialog1.FilterIndex = 1;
                // RestoreDirectory puts the process's current directory back once the dialog
                // closes.
                saveFileDialog1.RestoreDirectory = true;

                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    using (WebClient webClient = new WebClient())
                    {
                        // Page minus one is the zero-based index of the slip shown; the file is
                        // fetched again from its link rather than copied from the local PDF.
                        webClient.DownloadFile(_boletos[Convert.ToInt32(_paginaAtual) - 1].LinkBoleto, saveFileDialog1.FileName);
                    }
                }
            }
        }
        public void SalvarTodosArquivos()
        {
            using (var saveFileDialog1 = new SaveFileDialog())
            {
                saveFileDialog1.InitialDirectory = @"c:\";
                saveFileDialog1.Filter = @"Pdf Files|*.pdf|All files (*.*)|*.*";
                saveFileDialog1.Title = @"Escolha o Diretório Para Salvar Os Boletos";
                saveFileDialog1.FileName = "BoletoParcela";
                saveFileDialog1.FilterIndex = 1;
                saveFileDialog1.RestoreDirectory = true;

                // Only the folder of the chosen name is used; choosing D:\Boletos\x.pdf writes
                // D:\Boletos\BoletoParcela1.pdf, BoletoParcela2.pdf and so on.
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    var count = 1;
                    foreach (var boleto in _boletos)
                    {
                        // Every slip goes into the chosen file's folder as BoletoParcela{n}.pdf.
                        using (WebClient webClient = new WebClient())
                        {
                            // DownloadFile replaces any existing file with the same name.
                            webClient.DownloadFile(boleto.LinkBoleto, Path.Combine(Path.GetDirectoryName(saveFileDialog1.FileName), "BoletoParcela" + count + ".pdf"));
                        }
                        count++;
                    }
                }
            }
        }
    }
}
