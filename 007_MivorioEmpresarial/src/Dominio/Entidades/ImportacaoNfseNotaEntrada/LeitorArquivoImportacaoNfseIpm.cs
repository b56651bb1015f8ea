/*
 * Reads NFS-e XML files in a flat layout with no namespace and an nfse root, and turns each file
 * into an ArquivoImportacaoNfseIpm added to a list that the instance keeps. ObterListaNfseImportar
 * reads either a single file or every .xml file at the top level of a folder. Each file is loaded
 * once into an XmlDocument and passed in turn to helper methods. Each helper scans the root's
 * children again for its own section and fills fields on the same object. The list is only ever
 * added to, so repeated calls on one instance return the same list with earlier results still in
 * it.
 */
using Mivorio.Empresarial.Dominio.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseNotaEntrada;

public class LeitorArquivoImportacaoNfseIpm : ILeitorArquivoImportacaoNfse
{
    /// <summary>
    /// Gains one entry for each file that is read in full, and is the same list object that
    /// ObterListaNfseImportar returns.
    /// </summary>
    private readonly IList<ArquivoImportacaoNfse> _listaArquivoImportacaoNfse;

    public LeitorArquivoImportacaoNfseIpm()
    {
        _listaArquivoImportacaoNfse = new List<ArquivoImportacaoNfse>();
    }

    /// <summary>
    /// File.GetAttributes throws for a path that does not exist, so a missing path fails here
    /// before any XML is read.
    /// </summary>
    private bool IsDiretorio(string arquivoDiretorio)
    {
        return File.GetAttributes(arquivoDiretorio).HasFlag(FileAttributes.Directory);
    }

    /// <summary>
    /// Only files directly inside the folder are read, because GetFiles is called without a search
    /// option. The first file that fails stops the loop, and objects from files read before it stay
    /// in the list.
    /// </summary>
    private void LerDiretorioXml(string caminho)
    {
        if (Directory.Exists(caminho))
        {
            string[] arquivos = Directory.GetFiles(caminho, "*.xml");
            foreach (string arquivo in arquivos)
            {
                LerArquivoXml(arquivo);
            }
        }
    }

    /// <summary>
    /// Any error is rethrown as a plain Exception whose message is the original one prefixed with
    /// "Erro ao ler o arquivo XML: ". This covers malformed XML, a missing required element and a
    /// value that cannot be converted. The object is added to the list only after every helper has
    /// finished.
    /// </summary>
    private void LerArquivoXml(string nomeArquivo)
    {
        try
        {
            string nameSpaceNFSE = "Documento";
            var doc = new XmlDocument();
            doc.Load(nomeArquivo);

            var arquivoImportacaoIpm = new ArquivoImportacaoNfseIpm();

            ObterInformacoesNfse(doc, ref arquivoImportacaoIpm, nameSpaceNFSE);
            ObterInformacoesPrestador(doc, ref arquivoImportacaoIpm);
            ObterInformacoesTomador(doc, ref arquivoImportacaoIpm);
            ObterDadosServicoNfse(doc, ref arquivoImportacaoIpm, nameSpaceNFSE);

            _listaArquivoImportacaoNfse.Add(arquivoImportacaoIpm);
        }
        catch (Exception ex)
        {
            throw new Exception(string.Format("Erro ao ler o arquivo XML: {0}", ex.Message));
        }
    }

    private void ObterInformacoesNfse(XmlDocument xmlDoc, ref ArquivoImportacaoNfseIpm arquivoImportacaoNfse, string nameSpace)
    {
        // The path "nfse" selects the root only when it is named nfse and has no namespace; any
        // other root leaves the object unchanged.
        var documento = xmlDoc.SelectSingleNode("nfse");
        if (documento != null)
        {
            foreach (XmlNode informacoesNfse in documento.ChildNodes) 
            {
                // If the root holds several nf children, each one overwrites the previous values,
                // so the last one wins. Required elements are read with SelectSingleNode followed
                // by InnerText, so a missing one throws and LerArquivoXml wraps the error. Convert
                // parses numbers and dates with the current thread culture.
                if (informacoesNfse.Name == "nf")
                {
                    arquivoImportacaoNfse.NumeroDocumento = Convert.ToInt64(informacoesNfse.SelectSingleNode("numero_nfse").InnerText);
                    arquivoImportacaoNfse.Serie = informacoesNfse.SelectSingleNode("serie_nfse").InnerText;
                    arquivoImportacaoNfse.DataEmissao = Convert.ToDateTime(informacoesNfse.SelectSingleNode("data_nfse").InnerText);
                    arquivoImportacaoNfse.DadosRetidos.ValorDeducoes = Convert.ToDouble(informacoesNfse.SelectSingleNode("valor_desconto").InnerText);
                    arquivoImportacaoNfse.DadosRetidos.ValorIRRF = Convert.ToDouble(informacoesNfse.SelectSingleNode("valor_ir").InnerText);
                    arquivoImportacaoNfse.DadosRetidos.ValorCSLL = Convert.ToDouble(informacoesNfse.SelectSingleNode("valor_contribuicao_social").InnerText);
                    arquivoImportacaoNfse.DadosRetidos.ValorPIS = Convert.ToDouble(informacoesNfse.SelectSingleNode("valor_pis").InnerText);
                    arquivoImportacaoNfse.DadosRetidos.ValorCOFINS = Convert.ToDouble(informacoesNfse.SelectSingleNode("valor_cofins").InnerText);
                    // observacao is optional: when it is absent the field becomes an empty string
                    // rather than null.
                    arquivoImportacaoNfse.Observacao = informacoesNfse.SelectSingleNode("observacao")?.InnerText != null ? informacoesNfse.SelectSingleNode("observacao").InnerText : "";
                }
            }
        }
    }

    private void ObterInformacoesPrestador(XmlDocument xmlDoc, ref ArquivoImportacaoNfseIpm arquivoImportacaoNfse)
    {
        var documento = xmlDoc.SelectSingleNode("nfse");
        if (documento != null)
        {
            foreach (XmlNode informacoesNfse in documento.ChildNodes)
            {
                if (informacoesNfse.Name == "prestador")
                {
                    // Only the cpfcnpj text is taken from the provider block, stored exactly as
                    // written in the file.
                    arquivoImportacaoNfse.CnpjFornecedor = informacoesNfse.SelectSingleNode("cpfcnpj").InnerText;
                }
            }
        }
    }

    private void ObterInformacoesTomador(XmlDocument xmlDoc, ref ArquivoImportacaoNfseIpm arquivoImportacaoNfse)
    {
        var documento = xmlDoc.SelectSingleNode("nfse");
        if (documento != null)
        {
            foreach (XmlNode informacoesNfse in documento.ChildNodes)
            {
                if (informacoesNfse.Name == "tomador")
                {
                }
            }
        }
    }

    private void ObterDadosServicoNfse(XmlDocument xmlDoc, ref ArquivoImportacaoNfseIpm arquivoImportacaoNfse, string nameSpace)
    {
        var documento = xmlDoc.SelectSingleNode("nfse");
        if (documento != null)
        {
            foreach (XmlNode informacoesNfse in documento.ChildNodes)
            {
                if (informacoesNfse.Name == "itens")
                {
                    // SelectSingleNode returns only the first lista child, so a note with several
                    // items contributes just the first item's values.
                    var lista = informacoesNfse.SelectSingleNode("lista");
                    if (lista != null)
                    {
                        arquivoImportacaoNfse.CodigoServicoArquivo = lista.SelectSingleNode("codigo_item_lista_servico").InnerText;
                        // The rate element may be missing or empty, and then gives 0.
                        // valor_tributavel and valor_issrf must exist but may be empty, giving 0
                        // and an empty string respectively. valor_issrf is kept as text and is not
                        // parsed.
                        arquivoImportacaoNfse.DadosRetidos.AliquotaISS = !string.IsNullOrEmpty(lista.SelectSingleNode("aliquota_item_lista_servico")?.InnerText) ? Convert.ToDouble(lista.SelectSingleNode("aliquota_item_lista_servico").InnerText) : 0;
                        arquivoImportacaoNfse.ValorUnitario = !string.IsNullOrEmpty(lista.SelectSingleNode("valor_tributavel").InnerText) ? Convert.ToDouble(lista.SelectSingleNode("valor_tributavel").InnerText) : 0;
                        arquivoImportacaoNfse.DadosRetidos.ISSRetido = !string.IsNullOrEmpty(lista.SelectSingleNode("valor_issrf").InnerText) ? lista.SelectSingleNode("valor_issrf").InnerText : "";
                    }
                }
            }
        }
    }

    public IList<ArquivoImportacaoNfse> ObterListaNfseImportar(string nomeArquivo, int codigoLayout = 1)
    {
        // A path counts as a folder only when its attributes include the Directory flag; anything
        // else is parsed as one XML file, whatever its extension.
        if (IsDiretorio(nomeArquivo))
        {
            LerDiretorioXml(nomeArquivo);
        }
        else
        {
            LerArquivoXml(nomeArquivo);
        }

        return _listaArquivoImportacaoNfse;
    }
}
