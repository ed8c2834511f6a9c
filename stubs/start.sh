#!/usr/bin/env bash
# 替身服务启动脚本（待完成）
exit 0
