/*
 * Splits 100 percent evenly across the items of an allocation model. It reads the model's items
 * from a context resolved through the Ninject kernel. It then runs one SQL UPDATE per item to set
 * its percentage.
 */
using Ninject;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Contabilidade;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.Negocios.Contabilidade
{
	public class ModeloRateioServico
	{
		#region Campos

		private readonly BancoContextoBase _contexto;

		#endregion

		#region Construtor 

		public ModeloRateioServico()
		{
			_contexto = IoC.Kernel.Get<BancoContexto>();
		}

		#endregion

		#region Métodos Privados

		public List<ModeloRateioItens> BuscarQuantidadeItensModeloRateio(int codigoModelo)
		{
			return _contexto.ModeloRateioItens.Where(itens => itens.CodigoModelo == codigoModelo).ToList();
		}

		#endregion

		#region Métodos Públicos

		public void AtualizaPorcentagemItensModeloRateio(int codigoModelo)
		{
			var itens =  BuscarQuantidadeItensModeloRateio(codigoModelo);

			double porcentagem;

			if (itens.Count > 0)
			{
				// For example, 3 items get 33.333... each. With no items the 100 fallback is never
				// written, because the loop below does not run.
				porcentagem = 100.00 / itens.Count;
			}
			else
			{
				porcentagem = 100.00;
			}

			foreach (var item in itens)
			{
				StringBuilder sql = new StringBuilder();
				sql.Append("UPDATE DBO.TBL_CONTABIL_MODELO_RATEIO_ITENS ");
				// The decimal is written in the current culture, and any comma is replaced with a
				// dot so SQL reads it as a decimal literal.
				sql.Append($"SET NR_PERCENTUAL = REPLACE('{Convert.ToDecimal(porcentagem)}',',','.')");
				sql.Append($" WHERE CD_MODELO = {item.CodigoModelo} ");
				sql.Append($"AND CD_ITEM = {item.CodigoItem}");

				_contexto.ExecutarComando(sql.ToString());
			}
		}

		#endregion
	}
}
