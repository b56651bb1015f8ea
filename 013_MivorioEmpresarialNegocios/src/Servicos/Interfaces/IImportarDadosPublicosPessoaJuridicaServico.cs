/*
 * One operation: a request DTO goes in and the result comes back as an Entidade wrapped in a
 * ServicoResposta, not bare.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Negocios.Dtos;
using Mivorio.Empresarial.Negocios.Faturamento.Enums;
using Mivorio.Empresarial.Utilitarios.Enums.NFe;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Negocios.Servicos.Interfaces
{
    /// <summary>
    /// Contract of <see cref="ImportarDadosPublicosPessoaJuridicaServico"/>, handed out by the IoC kernel.
    /// </summary>
    public interface IImportarDadosPublicosPessoaJuridicaServico : IAutoInjecao
    {
        /// <summary>
        /// Synchronous, unlike the Task-returning methods of the Siga and order interfaces.
        /// </summary>
        ServicoResposta<Entidade> Importar(ImportarDadosPublicosPessoaJuridicaEnvioDto dto);
    }
}
