using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Materiais
{
    [Table(Name = "TBL_MATERIAIS_AGROTOXICOS")]
    public class MaterialAgrotoxico: TabelaBase
    {
        /// <summary>
        /// Codigo da tabela.
        /// </summary>
        [Column(Name = "CD_MATERIAL")]
        public Int32 Codigo{ get; set; }

        /// <summary>
        /// Numeron do risco.
        /// </summary>
        [Column(Name = "NR_NUMERO_RISCO")]
        public Int32? NumeroRisco{ get; set; }

        /// <summary>
        /// Numero do onu.
        /// </summary>
        [Column(Name = "NR_NUMERO_ONU")]
        public Int32? NumeroOnu{ get; set; }

        /// <summary>
        /// Subclassificacao.
        /// </summary>
        [Column(Name = "DS_SUBCLASSIFICACAO")]
        public string Subclassificacao{ get; set; }

        /// <summary>
        /// Classe toxicologica.
        /// </summary>
        [Column(Name = "DS_CLASSE_TOXICOLOGICA")]
        public string ClasseToxicologica{ get; set; }

        /// <summary>
        /// Principio ativo.
        /// </summary>
        [Column(Name = "DS_PRINCIPIO_ATIVO")]
        public string PrincipioAtivo{ get; set; }

        /// <summary>
        /// Registro do ministerio da agricultura.
        /// </summary>
        [Column(Name = "NR_REGISTRO_MIN_AGRICULTURA")]
        public string RegistroMinisterioAgricultura{ get; set; }

        /// <summary>
        /// Numero de certificado.
        /// </summary>
        [Column(Name = "NR_CERTIFICADO")]
        public Int32? NumeroCertificado{ get; set; }

        /// <summary>
        /// Cultura.
        /// </summary>
        [Column(Name = "DS_CULTURA")]
        public string Cultura{ get; set; }

        /// <summary>
        /// Diagnostico.
        /// </summary>
        [Column(Name = "DS_DIAGNOSTICO")]
        public string Diagnostico{ get; set; }

        /// <summary>
        /// Dosagem.
        /// </summary>
        [Column(Name = "DS_DOSAGEM")]
        public string Dosagem{ get; set; }

        /// <summary>
        /// Epoca de aplicacao.
        /// </summary>
        [Column(Name = "DS_EPOCA_APLICAR")]
        public string EpocaAplicar{ get; set; }

        /// <summary>
        /// Descricao do equipamento.
        /// </summary>
        [Column(Name = "DS_EQUIPAMENTO")]
        public string Equipamento{ get; set; }

        /// <summary>
        /// Fitoxidade.
        /// </summary>
        [Column(Name = "DS_FITOXIDADE")]
        public string Fitoxidade{ get; set; }

        /// <summary>
        /// Area que deve ser tratada.
        /// </summary>
        [Column(Name = "NR_AREA_TRATAR")]
        public Decimal? AreaTratar{ get; set; }

        /// <summary>
        /// Carencia.
        /// </summary>
        [Column(Name = "DS_CARRENCIA")]
        public string Carencia{ get; set; }

        /// <summary>
        /// Ingrediente ativo do agrotoxico de acordo com o livro.
        /// </summary>
        [Column(Name = "DS_INGREDIENTE_ATIVO_LIVROS")]
        public string IngredienteAtivoLivros{ get; set; }

        /// <summary>
        /// Codigo que identifica o tipo / formula do agrotoxico de acordo com o livro.
        /// </summary>
        [Column(Name = "DS_FORMULACAO_LIVROS")]
        public string FormulacaoLivros{ get; set; }

        /// <summary>
        /// Classe do agrotoxico de acordo com o livro.
        /// </summary>
        [Column(Name = "DS_CLASSE_LIVROS")]
        public string ClasseLivros{ get; set; }

        /// <summary>
        /// Concentrado do agrotoxico de acordo com o livro.
        /// </summary>
        [Column(Name = "DS_CONCENTRACAO_LIVROS")]
        public string ConcentracaoLivros{ get; set; }

        /// <summary>
        /// Numero de dosagem do produto.
        /// </summary>
        [Column(Name = "NR_DOSAGEM_PRODUTO")]
        public decimal NumeroDosagemProduto{ get; set; }

        /// <summary>
        /// Grupo das embalagens.
        /// </summary>
        [Column(Name = "DS_GRUPO_EMBALAGENS")]
        public string GrupoEmbalagens{ get; set; }

        /// <summary>
        /// Orientacoes majeo.
        /// </summary>
        [Column(Name = "DS_ORIENTACOES_MAJEO")]
        public string OrientacoesMajeo{ get; set; }

        /// <summary>
        /// Codigo da cultura.
        /// </summary>
        [Column(Name = "NR_CODIGO_CULTURA")]
        public string CodigoCultura{ get; set; }

        /// <summary>
        /// Calda de agua.
        /// </summary>
        [Column(Name = "DS_CALDA_AGUA")]
        public string CaldaAgua{ get; set; }

        /// <summary>
        /// codigo de area tratar do siga.
        /// </summary>
        [Column(Name = "CD_AREA_TRATAR_SIGA")]
        public string CodigoAreaTratarSiga{ get; set; }

        /// <summary>
        /// Codigo da cultura do siga.
        /// </summary>
        [Column(Name = "CD_CULTURA_SIGA")]
        public string CodigoCulturaSiga{ get; set; }

        /// <summary>
        /// Codigo do diagnostico do siga.
        /// </summary>
        [Column(Name = "CD_DIAGNOSTICO_SIGA")]
        public string CodigoDiagnosticoSiga{ get; set; }

        /// <summary>
        /// Codigo da dosagem.
        /// </summary>
        [Column(Name = "CD_DOSAGEM")]
        public Int32? CodigoDosagem{ get; set; }

        /// <summary>
        /// Codigo da modalidade de aplicacao.
        /// </summary>
        [Column(Name = "CD_MODALIDADE_APLICACAO")]
        public Int32? CodigoModalidadeAplicacao{ get; set; }

        /// <summary>
        /// Descricao da mip.
        /// </summary>
        [Column(Name = "DS_MIP_MEP")]
        public string MipMep{ get; set; }

        /// <summary>
        /// Codigo do agrotoxico do cidasc.
        /// </summary>
        [Column(Name = "CD_AGROTOXICO_CIDASC")]
        public Int32? CodigoAgrotoxicoCidasc{ get; set; }

        /// <summary>
        /// Observacoes.
        /// </summary>
        [Column(Name = "DS_OBSERVACOES")]
        public string Observacoes{ get; set; }
    }
}
