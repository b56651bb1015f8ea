/*
 * Describes four searchable columns. Each property ties one database column, through the LINQ to
 * SQL Column attribute, to a Filter label and to a SearchColumn label and width from the project's
 * own attributes. CD_CENTRO_CUSTO is marked as the primary key. dsCentroCusto is the only one that
 * sets Order = 0, and it also has the widest width, 40.
 */
using System.Data.Linq.Mapping;
using System.Xml.Serialization;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.Financeiro
{
   public class FiltroPesqCentroCusto
   {
     

      [Column(Name = "CD_CENTRO_CUSTO", IsPrimaryKey = true)]
      [Dominio.Atributos.Filter(Name = "Código"),
      Dominio.Atributos.SearchColumn(Name = "Código", Width = 10)]
      public int cdCentroCusto {get;set;}
            

       [Column(Name = "X_TIPO_CONTA")]
      [Dominio.Atributos.Filter(Name = "Tipo"),
      Dominio.Atributos.SearchColumn(Name = "Tipo", Width = 10)]
      public string xTipoConta {get;set;}

      [Column(Name = "DS_CLASSIFICACAO")]
      [Dominio.Atributos.Filter(Name = "Classificação"),
      Dominio.Atributos.SearchColumn(Name = "Classificação", Width = 10)]
      public string dsClassificacao{get;set;}

      [Column(Name = "DS_CENTRO_CUSTO")]
      [Dominio.Atributos.Filter(Name = "Descrição"),
      Dominio.Atributos.SearchColumn(Name = "Descrição", Width = 40,Order = 0)]
      public string dsCentroCusto {get;set;}

   }
}
