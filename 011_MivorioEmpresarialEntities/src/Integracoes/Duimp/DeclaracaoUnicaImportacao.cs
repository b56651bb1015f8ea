/*
 * Holds an import declaration as a three-level tree that has no JSON or table mapping. The
 * declaration owns a list of additions, and each addition owns a list of goods. Each goods row
 * repeats its addition number, so a row taken out of the tree still names its addition. The
 * supplier uses the Fornecedor entity from the imported DeclaracaoImportacao namespace.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp
{
    using System;
    using System.Collections.Generic;
    using nMivorio.DeclaracaoImportacao.Entities;

    public class DeclaracaoUnicaImportacao
    {
        /// <summary>
        /// Importar and Importada are separate flags, and both are false until set.
        /// </summary>
        public bool Importar { get; set; }
        public string NumeroDI { get; set; }
        public DateTime DataRegistro { get; set; }
        public int TotalAdicoes { get; set; }
        public string FornecedorNome { get; set; }
        public string ImportadorNome { get; set; }
        public string ImportadorEnderecoUf { get; set; }
        public decimal LocalDescargaTotalReais { get; set; }
        public bool Importada { get; set; }
        public string InformacaoComplementar { get; set; }
        public decimal PesoBruto { get; set; }
        public decimal PesoLiquido { get; set; }
        public decimal FreteTotalReais { get; set; }
        public decimal SeguroTotalReais { get; set; }
        public Fornecedor Fornecedor { get; set; }
        /// <summary>
        /// This list is null by default, so code that reads additions must create the list or check
        /// it first.
        /// </summary>
        public List<DeclaracaoUnicaImportacaoAdicao> DeclaracaoUnicaImportacaoAdicoes { get; set; }
    }

    public class DeclaracaoUnicaImportacaoAdicao
    {
        public int NumeroAdicao { get; set; }
        public decimal DadosMercadoriaPesoLiquido { get; set; }
        /// <summary>
        /// Tax bases and amounts to collect are double, while rates are decimal. C# has no implicit
        /// conversion between the two, so any arithmetic that mixes them needs an explicit cast.
        /// </summary>
        public double IiBaseCalculo { get; set; }
        public decimal IiAliquotaAdValorem { get; set; }
        public double IiAliquotaValorRecolher { get; set; }
        public double IpiBaseCalculo { get; set; }
        public double IpiAliquotaValorRecolher { get; set; }
        public decimal IpiAliquotaAdValorem { get; set; }
        public double CofinsBaseCalculoValor { get; set; }
        public decimal CofinsAliquotaAdValorem { get; set; }
        public double CofinsAliquotaValorRecolher { get; set; }
        public double PisBaseCalculoValor { get; set; }
        public decimal PisPasepAliquotaAdValorem { get; set; }
        public double PisPasepAliquotaValorRecolher { get; set; }
        public decimal PercentualFcpIcms { get; set; }
        public string DadosMercadoriaCodigoNcm { get; set; }

        public decimal Frete { get; set; }
        public decimal Seguro { get; set; }

        /// <summary>
        /// Also null until assigned, like the addition list of the declaration.
        /// </summary>
        public List<DeclaracaoUnicaImportacaoMercadoria> DeclaracaoUnicaImportacaoMercadorias { get; set; }
    }

    public class DeclaracaoUnicaImportacaoMercadoria
    {
        /// <summary>
        /// Repeats the parent addition's number next to the item sequence, so together the two
        /// place the goods within the declaration.
        /// </summary>
        public int NumeroAdicao { get; set; }
        public int NumeroSequencialItem { get; set; }
        public int Codigo { get; set; }
        public string DescricaoMercadoria { get; set; }
        public string DescricaoComplementar { get; set; }
        public string UnidadeMedida { get; set; }
        public decimal Quantidade { get; set; }
        public decimal ValorUnitario { get; set; }
        public decimal ValorTotal { get; set; }
        public string CodigoNcm { get; set; }
        public decimal PesoBruto { get; set; }
        public decimal PesoLiquido { get; set; }
        public decimal Seguro { get; set; }
        public decimal Frete { get; set; }
    }
}
