/*
 * Models one imported NFS-e record as an abstract shape with two concrete variants, plus a
 * separate holder of integer codes used on the importing side. Readers fill a variant's properties
 * from a source file, and callers then ask IsImportarNfse whether the record should be taken in.
 * The IPM variant rejects some status codes, while the national variant accepts every record. Both
 * variants create their withheld-tax and IBS/CBS sub-objects in the constructor, so readers can
 * write into them straight away.
 */
using System;

namespace Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseFaturamento
{
    public abstract class ArquivoImportacaoNfse
    {
        /// <summary>
        /// Virtual rather than abstract: the IPM variant inherits this auto-property unchanged,
        /// while the national variant overrides it with its own storage.
        /// </summary>
        public virtual string ChaveNfse { get; set; }

        public abstract string BairroCliente { get; set; }

        public abstract string CepCliente { get; set; }

        public abstract string TipoCpfCnpj { get; set; }

        public abstract string CpfCnpjCliente { get; set; }

        public abstract string ComplementoCliente { get; set; }
        
        public abstract DateTime DataEmissao { get; set; }

        public abstract DateTime DataCompetencia { get; set; }

        public abstract string EmailCliente { get; set; }
        
        public abstract string EnderecoCliente { get; set; }

        public abstract string NumeroCliente { get; set; }

        public abstract string InscricaoMunicipal { get; set; }


        public abstract string NomeCliente { get; set; }

        public abstract int NumeroDocumento { get; set; }

        public abstract string Observacao { get; set; }

        public abstract string Serie { get; set; }

        public abstract string Situacao { get; set; }

        public abstract string CodigoServicoArquivo { get; set; }

        public abstract DateTime DataEmissaoItem { get; set; }

        public abstract double ValorUnitario { get; set; }

        public abstract NfseImportacaoRetidos DadosRetidos { get; set; }
        public abstract NfseImportacaoItemIbsCbs DadosIbsCbs { get; set; }

        /// <summary>
        /// Decides per record whether it should be imported; each variant supplies its own rule.
        /// </summary>
        public abstract bool IsImportarNfse();
    }

    public class ArquivoImportacaoNfseIpm : ArquivoImportacaoNfse
    {
        public override int NumeroDocumento { get; set; }
        public override string Serie { get; set; }
        public override DateTime DataEmissao { get; set; }
        public override DateTime DataCompetencia { get; set; }

        public override string Observacao { get; set; }

        public override string Situacao { get; set; }

        public override string CpfCnpjCliente { get; set; }

        public override string NomeCliente { get; set; }

        public override string EnderecoCliente { get; set; }

        public override string NumeroCliente { get; set; }

        public override string BairroCliente { get; set; }

        public override string CepCliente { get; set; }

        public override string ComplementoCliente { get;set;}

        public override string EmailCliente { get; set; }

        public override string InscricaoMunicipal { get; set; }

        public override string TipoCpfCnpj { get; set; }

        public override string CodigoServicoArquivo { get; set; }

        public override DateTime DataEmissaoItem { get; set; }

        public override double ValorUnitario { get; set; }

        public override NfseImportacaoRetidos DadosRetidos { get; set; }
        public override NfseImportacaoItemIbsCbs DadosIbsCbs { get; set; }
        /// <summary>
        /// Status "C" or "S" marks the record as not to be imported; any other value, including
        /// null or empty, lets it through. The comparison is exact and case-sensitive, so a
        /// lowercase "c" is accepted.
        /// </summary>
        public override bool IsImportarNfse()
        {
            if (Situacao == "C" || Situacao == "S")
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// ObterDadosServicoNfse in the IPM reader writes straight into DadosRetidos, which relies
        /// on this constructor having created it.
        /// </summary>
        public ArquivoImportacaoNfseIpm()
        {
			DadosIbsCbs = new NfseImportacaoItemIbsCbs();
			DadosRetidos = new NfseImportacaoRetidos();
        }
    }
    public class ArquivoImportacaoNfseNacional : ArquivoImportacaoNfse
    {
        public override string ChaveNfse { get; set; }
        public override string BairroCliente { get; set; }
        public override string CepCliente { get; set; }
        public override string TipoCpfCnpj { get; set; }
        public override string CpfCnpjCliente { get; set; }
        public override string ComplementoCliente { get; set; }
        public override DateTime DataEmissao { get; set; }
        public override DateTime DataCompetencia { get; set; }
        public override string EmailCliente { get; set; }
        public override string EnderecoCliente { get; set; }
        public override string NumeroCliente { get; set; }
        public override string InscricaoMunicipal { get; set; }
        public override string NomeCliente { get; set; }
        public override int NumeroDocumento { get; set; }
        public override string Observacao { get; set; }
        public override string Serie { get; set; }
        public override string Situacao { get; set; }
        public override string CodigoServicoArquivo { get; set; }
        public override DateTime DataEmissaoItem { get; set; }
        public override double ValorUnitario { get; set; }
        public override NfseImportacaoRetidos DadosRetidos { get; set; }
        public override NfseImportacaoItemIbsCbs DadosIbsCbs { get; set; }

        public ArquivoImportacaoNfseNacional()
        {
			DadosIbsCbs = new NfseImportacaoItemIbsCbs();
			DadosRetidos = new NfseImportacaoRetidos();
        }

        /// <summary>
        /// No status filter here: every national record is reported as importable, whatever
        /// Situacao holds.
        /// </summary>
        public override bool IsImportarNfse()
        {
            return true;
        }
    }

    /// <summary>
    /// Plain holder of integer codes and two descriptions with no behaviour; it stands outside the
    /// ArquivoImportacaoNfse hierarchy and carries no per-record data read from files.
    /// </summary>
    public class DadosImportacaoNfse
    {
        public int CodigoCarteira { get; set; }
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public int CodigoFormaPagamento { get; set; }
        public int CodigoNaturezaEstoque { get; set; }
        public int CodigoServico { get; set; }
        public int CodigoUsuario { get; set; }
        public string DescricaoNaturezaEstoque { get; set; }
        public string DescricaoServico { get; set; }
    }
}
