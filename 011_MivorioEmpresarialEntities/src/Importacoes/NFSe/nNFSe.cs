/*
 * Holds one imported NFS-e: the provider, taker, service and values sub-objects, all created empty
 * at construction, plus flat string fields for identification, taxation flags and amounts, with
 * the source XML in XmlNFe. Numbers and flags such as IssRetido or OptanteSimplesNacional are kept
 * as raw text, so any conversion happens in the code that reads this object.
 */
using System.Xml.Linq;

namespace Mivorio.Empresarial.Entities.Importacoes.NFSe
{
    public class nNFSe
    {
        public nNFSePrestador Prestador { get; set; } = new nNFSePrestador();
        public nNFSeTomador Tomador { get; set; } = new nNFSeTomador();
        public nNFSeServico Servico { get; set; } = new nNFSeServico();
        public nNFSeValores Valores { get; set; } = new nNFSeValores();
        public string Numero { get; set; }
        public string Serie { get; set; }
        public string NumeroRps { get; set; }
        public string TipoRps { get; set; }
        public string CodigoVerificacao { get; set; }
        public string Competencia { get; set; }
        public string dEmi { get; set; }
        public string hEmi { get; set; }
        public string nChave { get; set; }
        public string DiscriminacaoServico { get; set; }
        public string ItemListaServico { get; set; }
        public string CodigoCnae { get; set; }
        public string CodigoTributacaoMunicipio { get; set; }
        public string CodigoMunicipioServico { get; set; }
        public string MunicipioIncidencia { get; set; }
        public string IssRetido { get; set; }
        public string ResponsavelRetencao { get; set; }
        public string ExigibilidadeIss { get; set; }
        public string RegimeEspecialTributacao { get; set; }
        public string OptanteSimplesNacional { get; set; }
        public string IncentivoFiscal { get; set; }
        public string xNomeEmitente { get; set; }
        public string xNomeDestinatario { get; set; }
        public string xUFDestinatario { get; set; }
        /// <summary>
        /// These amount strings are separate from the Valores object, and nothing here keeps the
        /// two in step.
        /// </summary>
        public string vTotal { get; set; }
        public string ValorLiquido { get; set; }
        public string ValorIss { get; set; }
        public string BaseCalculo { get; set; }
        public string Aliquota { get; set; }
        public string ValorCredito { get; set; }
        public string ValorDeducoes { get; set; }
        public string ValorIr { get; set; }
        public string DescontoIncondicionado { get; set; }
        public string DescontoCondicionado { get; set; }
        public string InfAdic { get; set; }
        public string infCpl { get; set; }
        public string infAdFisco { get; set; }
        public string xImportado { get; set; }
        public string cFornecedor { get; set; }
        public string cCliente { get; set; }
        /// <summary>
        /// The only bool field, so it reads false until a caller sets it to true.
        /// </summary>
        public bool xImportar { get; set; }
        /// <summary>
        /// Stores the parsed XDocument itself, so the extracted fields and the source XML travel
        /// together.
        /// </summary>
        public XDocument XmlNFe { get; set; }
        public string CodigoLancamento { get; set; }
    }
}
