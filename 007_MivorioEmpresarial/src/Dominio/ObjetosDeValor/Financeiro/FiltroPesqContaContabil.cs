/*
 * Describes six searchable columns, each property tying one database column through the Column
 * attribute to a Filter label and a SearchColumn label and width. CD_CONTA is the primary key.
 * dsConta alone sets Order = 0 and has width 40, nrCPFCNPJ gets 20, and the rest get 10.
 */
using System;
using System.Data.Linq.Mapping;
using System.Xml.Serialization;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.Financeiro
{
   public class FiltroPesqContaContabil
   { 
      [Column(Name = "CD_CONTA", IsPrimaryKey = true),
      Dominio.Atributos.Filter(Name = "Código"),
      Dominio.Atributos.SearchColumn(Name = "Código", Width = 10)]
      public int cdConta { get; set; }

      /// <summary>
      /// System.String is the same type as the string keyword used on the later properties.
      /// </summary>
      [Column(Name = "X_TIPO_CONTA"),
      Dominio.Atributos.Filter(Name = "Tipo"),
      Dominio.Atributos.SearchColumn(Name = "Tipo", Width = 10)]
      public System.String xTipoConta { get; set; }

      [Column(Name = "DS_CLASSIFICACAO"),
      Dominio.Atributos.Filter(Name = "Classificação"),
      Dominio.Atributos.SearchColumn(Name = "Classificação", Width = 10)]
      public System.String dsClassificacao { get; set; }

      [Column(Name = "DS_CONTA"),
      Dominio.Atributos.Filter(Name = "Descrição"),
      Dominio.Atributos.SearchColumn(Name = "Descrição", Width = 40, Order = 0)]
      public string dsConta {get;set;}

      [Column(Name = "DS_ABREVIACAO"),
      Dominio.Atributos.Filter(Name = "Abreviação"),
      Dominio.Atributos.SearchColumn(Name = "Abreviação", Width = 10)]
      public string dsAbreviacao {get;set;}


      [Column(Name = "NR_CPFCNPJ"),
      Dominio.Atributos.Filter(Name = "CPF/CNPJ"),
      Dominio.Atributos.SearchColumn(Name = "CPF/CNPJ", Width = 20)]
      public string nrCPFCNPJ {get;set;}
   }
}
