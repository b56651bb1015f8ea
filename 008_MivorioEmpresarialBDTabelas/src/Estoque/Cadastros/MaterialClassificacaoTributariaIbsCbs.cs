/*
 * Maps TBL_MATERIAL_CLASSIFICACAO_TRIBUTARIA_IBS_CBS, linking a material to an IBS/CBS tax
 * classification, with flags choosing which of municipal IBS, state IBS and CBS to calculate. The
 * file also declares unmapped classes for product catalogue data that carries a barcode. Only the
 * first class has Table and Column attributes. The others are plain property bags that nest into
 * one tree, from DadosCatalogoProdutoEan down through Registers and ProdutoDto to brand,
 * classification, session and grammage objects, and nothing here reads or writes them.
 */
using LinqToDB.Mapping;
using System;
using System.Collections.Generic;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros
{
    /// <summary>
    /// <para>Representa a tabela TBL_MATERIAL_CLASSIFICACAO_TRIBUTARIA_IBS_CBS</para>
    /// </summary>
    [Table(Name = "TBL_MATERIAL_CLASSIFICACAO_TRIBUTARIA_IBS_CBS")]
    public class MaterialClassificacaoTributariaIbsCbs
    {
        /// <summary>
        /// <para>Indica que o campo CD_ID é Identity.</para>
        /// <para>Indica que o campo CD_ID é PrimaryKey.</para>
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, IsIdentity = true)]
        public long Codigo { get; set; }

        /// <summary>
        /// The long identity key above is filled by the database; the material and classification
        /// codes here are required ints.
        /// </summary>
        [Column(Name = "CD_CLASSIFICACAO_TRIBUTARIA_IBS_CBS", CanBeNull = false)]
        public int CodigoClassificacaoTributariaIbsCbs { get; set; }

        [Column(Name = "CD_MATERIAL", CanBeNull = false)]
        public int CodigoMaterial { get; set; }

        /// <summary>
        /// This is the only nullable column in the class.
        /// </summary>
        [Column(Name = "DT_FIM", CanBeNull = true)]
        public DateTime? DataFim { get; set; }

        [Column(Name = "X_REGRA_PRODUTO", CanBeNull = false)]
        public bool IsRegraProduto { get; set; }

        [Column(Name = "X_PADRAO", CanBeNull = false)]
        public bool IsPadrao { get; set; }

        /// <summary>
        /// The three calculation flags are separate booleans, so any mix of the three taxes can be
        /// switched on.
        /// </summary>
        [Column(Name = "X_CALCULAR_IBS_MUNICIPAL", CanBeNull = false)]
        public bool IsCalcularIbsMunicipal { get; set; }

        [Column(Name = "X_CALCULAR_IBS_ESTADUAL", CanBeNull = false)]
        public bool IsCalcularIbsEstadual { get; set; }

        [Column(Name = "X_CALCULAR_CBS", CanBeNull = false)]
        public bool IsCalcularCbs { get; set; }

    }

    public class DadosCatalogoProdutoEan
    {
        public Registers Results { get; set; }
    }

    public class Registers
    {
        /// <summary>
        /// The four ints beside the list are set independently, and nothing here checks them
        /// against the list's count.
        /// </summary>
        public List<ProdutoDto> Registros { get; set; }
        public int PaginaAtual { get; set; }
        public int QuantidadePaginas { get; set; }
        public int TamanhoPagina { get; set; }
        public int QuantidadeRegistros { get; set; }
    }

    public class ProdutoDto
    {
        public string CodigoBarra { get; set; }
        /// <summary>
        /// Both codes here are nullable, while the matching codes inside BrandDto and
        /// ClassificationDto are plain long, so the flat and nested values are held separately and
        /// may differ.
        /// </summary>
        public long? CodigoMarca { get; set; }
        public long? CodigoClassificacao { get; set; }
        public string NomeMaterial { get; set; }
        public string NumeroNcm { get; set; }
        public string NumeroCest { get; set; }
        public string ImagemMaterial { get; set; }
        public bool Gs1 { get; set; }
        public BrandDto Brands { get; set; }
        public ClassificationDto Classifications { get; set; }
        public GrammageDto Grammages { get; set; }
    }

    public class GrammageDto
    {
        public long CodigoUnidade { get; set; }  
        /// <summary>
        /// Held as a double, unlike the decimal quantities in the table classes, so this
        /// measurement value is binary floating point.
        /// </summary>
        public double ValueMeasurementUnits { get; set; } 
        public string MeasurementUnits { get; set; }
    }

    public class BrandDto
    {
        public long CodigoMarca { get; set; }  
        public string NomeMarca { get; set; }
    }

    public class ClassificationDto
    {
        public long CodigoClassificacao { get; set; }
        public string NomeClassificacao { get; set; }
        public string Departamento { get; set; }
        /// <summary>
        /// The same split as in ProdutoDto: a nullable CodigoSessao here and a non-null one inside
        /// Sessions.
        /// </summary>
        public long? CodigoSessao { get; set; }
        public SessionDto Sessions { get; set; }
    }

    public class SessionDto
    {
        public long CodigoSessao { get; set; }
        public string NomeSessao { get; set; }
        public string Departamento { get; set; }
    }

}
