/*
 * Reads the titles found in a bank return and settles them in a given currency, with an optional
 * payment date.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace Mivorio.Empresarial.Entities.Exportacoes.Retorno
{
    public interface IServicoRetorno
    {
        List<DadosTituloBaixaRetorno> RetornarTitulos();
        void BaixarTitulos(int codigoMoeda, DateTime? dataPagamento = null);
    }
}
