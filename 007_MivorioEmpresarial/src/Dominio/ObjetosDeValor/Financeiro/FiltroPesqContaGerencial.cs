/*
 * Describes five searchable columns, each property tying one database column through the Column
 * attribute to a Filter label and a SearchColumn label and width. dsContaGerencial alone sets
 * Order = 0 and has width 40, while the others use 10.
 */
using System.Data.Linq.Mapping;
using System.Xml.Serialization;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.Financeiro
{
   public class FiltroPesqContaGerencial
   {


      [Column(Name = "CD_CONTA_GERENCIAL", IsPrimaryKey = true)]
      [Dominio.Atributos.Filter(Name = "Código"),
      Dominio.Atributos.SearchColumn(Name = "Código", Width = 10)]
      public int cdContaGerencial { get; set; }


      [Column(Name = "X_TIPO_CONTA")]
      [Dominio.Atributos.Filter(Name = "Tipo"),
      Dominio.Atributos.SearchColumn(Name = "Tipo", Width = 10)]
      public string xTipoConta { get; set; }

      [Column(Name = "DS_CLASSIFICACAO")]
      [Dominio.Atributos.Filter(Name = "Classificação"),
      Dominio.Atributos.SearchColumn(Name = "Classificação", Width = 10)]
      public string dsClassificacao { get; set; }

      [Column(Name = "DS_CONTA_GERENCIAL")]
      [Dominio.Atributos.Filter(Name = "Descrição"),
      Dominio.Atributos.SearchColumn(Name = "Descrição", Width = 40, Order = 0)]
      public string dsContaGerencial { get; set; }

      /// <summary>
      /// This is the second column marked IsPrimaryKey, so the mapped key is the pair
      /// CD_CONTA_GERENCIAL plus CD_CENTRO_CUSTO, and a row is identified only by both values
      /// together.
      /// </summary>
      [Column(Name = "CD_CENTRO_CUSTO", IsPrimaryKey = true)]
      [Dominio.Atributos.Filter(Name = "Centro de Custo"),
      Dominio.Atributos.SearchColumn(Name = "Centro de Custo", Width = 10)]
      public int cdCentroCusto { get; set; }

   }
}
